using UnityEngine;

/// <summary>
/// Drives the bike's Rigidbody2D from the on-screen controls: each control is held from its do-
/// call to its stop- call and acts on every physics step meanwhile; controls held together all act.
/// </summary>
public class BikeController : MonoBehaviour
{
    public float accelerateForce = 10f;
    public float brakeForce = 15f;
    public float leanTorque = 100f;
    private bool leaningBack;
    private bool leaningForward;
    private bool braking;
    private bool accelerating;
    private Rigidbody2D body;

    private void Start()
    {
        this.body = this.GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if (this.accelerating)
        {
            this.body.AddForce(new Vector2(this.accelerateForce, 0f));
        }
        // Braking only slows a bike that moves forward; it never drives it backwards.
        if (this.braking && this.body.velocity.x > 0f)
        {
            this.body.AddForce(new Vector2(-this.brakeForce, 0f));
        }
        if (this.leaningBack)
        {
            this.body.AddTorque(this.leanTorque);
        }
        if (this.leaningForward)
        {
            this.body.AddTorque(-this.leanTorque);
        }
    }

    public void doLeanBack()
    {
        this.leaningBack = true;
    }

    public void stopLeanBack()
    {
        this.leaningBack = false;
    }

    public void doLeanForward()
    {
        this.leaningForward = true;
    }

    public void stopLeanForward()
    {
        this.leaningForward = false;
    }

    public void doBrake()
    {
        this.braking = true;
    }

    public void stopBrake()
    {
        this.braking = false;
    }

    public void doAccelerate()
    {
        this.accelerating = true;
    }

    public void stopAccelerate()
    {
        this.accelerating = false;
    }
}
