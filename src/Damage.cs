/*
 * Moves a projectile along its forward axis each physics step and resolves its hits. Touching a
 * trigger named "Trigger" deals full Damage to its TriggerEvent. Any collision explodes the
 * projectile and deals half Damage to every "Trigger" inside ExplosionRadius around the first
 * contact point.
 */
using UnityEngine;



public class Damage : DamageBase
{
    public bool Explosive = false;
    public float TimeActive = 0;
    public float ExplosionRadius = 20;
    public float ExplosionForce = 1000;
    public bool HitedActive = true;
    public float Speed = 80.0f;
    public float SpeedMax = 80.0f;
    public float SpeedMult = 1.0f;

    bool RigidbodyProjectile;
    float LifeTime = 3;

    void Start()
    {
        // Only objects named "Mortar" destroy themselves after LifeTime seconds; others live until
        // they hit something.
        if (gameObject.name == "Mortar")
        {
            Destroy(gameObject, LifeTime);
        }
    }

    public void Active()
    {
        if (Effect)
        {
            GameObject effect = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
            Destroy(effect, 3.0f);
        }
        Destroy(gameObject);
    }




    void FixedUpdate()
    {
        if (!rigidbody)
        {
            return;
        }

        if (!RigidbodyProjectile)
        {
            rigidbody.velocity = transform.TransformDirection(Vector3.forward * Speed);
        }
        else if (rigidbody.velocity.normalized != Vector3.zero)
        {
            transform.forward = rigidbody.velocity.normalized;
        }

        // Speed rises by SpeedMult per second until it reaches SpeedMax; with the defaults of 80
        // and 80 it never changes.
        if (Speed < SpeedMax)
        {
            Speed = Speed + SpeedMult * Time.fixedDeltaTime;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == "Trigger")
        {
            Active();
            collider.GetComponent<TriggerEvent>().ObjectHit(Damage);
        }
    }

    void OnCollisionEnter(Collision collision)
    {


        // Active destroys this object, but Unity delays the destruction to the end of the frame,
        // so the overlap search below still runs.
        Active();
        Collider[] colliders = Physics.OverlapSphere(collision.contacts[0].point, ExplosionRadius);
        foreach (Collider hit in colliders)
        {
            if (hit.gameObject.name == "Trigger")
            {
                hit.GetComponent<TriggerEvent>().ObjectHit(Damage/2);
            }
        }
    }
}
