/*
 * Destroys its own game object once the first particle system found on it or its children is no
 * longer alive.
 */
using UnityEngine;

public class SelfDestructingParticles : MonoBehaviour
{
    private ParticleSystem particles;

    private void Awake()
    {
        particles = GetComponentInChildren<ParticleSystem>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (!particles.IsAlive())
        {
            GameObject.Destroy(gameObject);
        }
    }
}
