using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    //オブジェクト自身用のゲームオブジェクト制御変数
    private GameObject playerObj;
    //オブジェクト自身用のtransform制御変数
    private Transform playerTransform;

    // Start is called before the first frame update
    void Start()
    {
        //自身のゲームオブジェクトを検索し変数に格納
        playerObj = GameObject.FindGameObjectWithTag("Player");
        //自身のtransformコンポーネントを取得
        playerTransform = playerObj.transform;
    }

    /// <summary>
    /// LateUpdate runs after the player has moved this frame, so the camera does not trail a frame
    /// behind.
    /// </summary>
    void LateUpdate()
    {
        MoveCamera();
    }

    //カメラ移動用メソッド
    private void MoveCamera()
    {
        //自身のゲームオブジェクトのコンポーネントから、transformを取り出し、position（座標）を指定
        //※カメラのpositionに自身のゲームオブジェクトのtransformを参照する場合全く更新されないので注意
        transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, transform.position.z);
    }
}
