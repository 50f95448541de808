/*
 * Pushes any body that touches this object with a fixed impulse of size speed. The push happens on
 * first contact, and again on every physics step of contact unless the player is in the BURST
 * state. Its direction is the player's velocity, bent by the first contact normal.
 */
using UnityEngine;

public class Bumper : MonoBehaviour {
    public float speed;
    private Vector3 tempSpeed;
    private Vector3 velocityNormal;
   
    void OnCollisionEnter(Collision col)
    {
        // The direction comes from the player's rigidbody, not from the colliding body, and only
        // its x and y parts are bent. Since entryDot is -(v·n), the update adds 2(v·n)n, which
        // triples the normal part. For example, v=(0.6,-0.8,0) and n=(0,1,0) give entryDot 0.8 and
        // y = -0.8 - 1.6 = -2.4, which normalizes to about (0.24,-0.97).
        velocityNormal = PlayerStateMaster.instance.transform.gameObject.rigidbody.velocity.normalized;
        float entryDot = Vector3.Dot(velocityNormal, -col.contacts[0].normal);

        velocityNormal.x -= 2 * (entryDot * (col.contacts[0].normal.x));
        velocityNormal.y -= 2 * (entryDot * (col.contacts[0].normal.y));
        velocityNormal.z = 0;

        velocityNormal.Normalize();

        tempSpeed = velocityNormal * speed;
        // The body's velocity is zeroed first, so the result does not depend on how fast it
        // arrived.
        col.gameObject.rigidbody.velocity = Vector3.zero;
        col.gameObject.rigidbody.AddForce(tempSpeed, ForceMode.Impulse);
    }

    /// <summary>
    /// Re-bounces every physics step while in contact, except in the BURST state.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        if (PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.BURST)
        {
            velocityNormal = PlayerStateMaster.instance.transform.gameObject.rigidbody.velocity.normalized;
            float entryDot = Vector3.Dot(velocityNormal, -col.contacts[0].normal);

            velocityNormal.x -= 2 * (entryDot * (col.contacts[0].normal.x));
            velocityNormal.y -= 2 * (entryDot * (col.contacts[0].normal.y));
            velocityNormal.z = 0;

            velocityNormal.Normalize();

            tempSpeed = velocityNormal * speed;
            col.gameObject.rigidbody.velocity = Vector3.zero;
            col.gameObject.rigidbody.AddForce(tempSpeed, ForceMode.Impulse);
        }
    }
}
