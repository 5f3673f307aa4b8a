/*
 * Trap that damages any collider with a HealthController entering its trigger and knocks it with
 * an impulse toward a fixed point.
 */
using UnityEngine;

public class SpikeTrap : MonoBehaviour
{
    public int Damage = 10;
    private Vector3 target = new Vector3(0, 5f, 0);

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider collider)
    {
        var healthController = collider.GetComponent<HealthController>();
        if(healthController != null)
        {
            Debug.Log("HIT!");
            healthController.Damage(Damage);
            // The impulse grows with distance from the target: a body at the origin gets (0, 3.5,
            // 0). This line needs a Rigidbody on the same object.
            healthController.GetComponent<Rigidbody>().AddForce((target - healthController.transform.position) * 0.7f, ForceMode.Impulse);
        }
    }
}
