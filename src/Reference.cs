using UnityEngine;

public class Reference : MonoBehaviour
{
    public static Reference refe;

    public GameObject player;
    public Transform playerPos;
    public PlayerCtrl pc;
    public PRestraint pr;
    public PlayerHealth health;

    /// <summary>
    /// Keeps the first instance as refe and destroys the whole GameObject of any later duplicate.
    /// </summary>
    private void Awake()
    {
        if (refe == null)
        {
            refe = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
