/*
 * Helicopter behaviour that, every frame, switches the hose spray to match isFireOn and turns the
 * arrow toward target. Once destroy is set, it also pushes its rigidbody.
 */
using UnityEngine;

public class HeliController : MonoBehaviour
{
    public HoseController hose;
    public bool isFireOn;
    public GameObject target;
    public string side;
    public Transform arrow;
    public bool destroy;

    // Use this for initialization
    void Start()
    {
        if (Constants.isSoundOn())
        {
            audio.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isFireOn)
        {
            hose.emitOn();
        }
        else
        {
            hose.emitOff();
        }
        calculateDirectionAngle();
        if (destroy)
        {
            DestroyIt();
        }
    }

  private void DestroyIt(){
    // Runs every frame while destroy stays true, so the push keeps adding force rather than acting
    // once.
    rigidbody.AddForce(40,20,60);
  }

    private void calculateDirectionAngle()
    {
        arrow.LookAt(target.transform.position);
    }
}
