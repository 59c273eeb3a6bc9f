/*
 * Steers a body toward playerTrans by adding a force of bulletSpeed along the normalized direction
 * on every physics step, then clamps each velocity axis to limitSpeed.
 */
using UnityEngine;

public class Enemy2 : MonoBehaviour
{
    [SerializeField] private Transform playerTrans;
    [SerializeField] private float bulletSpeed;
    [SerializeField] private float limitSpeed;

    private Rigidbody2D rb;
    private Transform bulletTrans;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        bulletTrans = GetComponent<Transform>();
    }

    private void FixedUpdate()
    {
        //playerのポジションからbulletのポジションを引き算、方向を示すベクトルが求まる。normalizedで正規化
        Vector3 dir = playerTrans.position - bulletTrans.position;
        //正規化したVectorにスピードをかけて力を加える
        rb.AddForce(dir.normalized * bulletSpeed);
        // The clamp caps each component, not the overall speed. With limitSpeed 5, velocity (7,
        // -2) becomes (5, -2), and a diagonal can reach about 7.07.
        float dirx = Mathf.Clamp(rb.velocity.x, -limitSpeed, limitSpeed);
        float diry = Mathf.Clamp(rb.velocity.y, -limitSpeed, limitSpeed);
        rb.velocity = new Vector3(dirx, diry);
    }

}
