/*
 * Each frame, unless isStopped is set, spins the four assigned wheel transforms about their local
 * X axis at 600 degrees per second. BustedLogic sets isStopped when its car halts or is caught.
 */
using UnityEngine;

public class CarWheelRotation : MonoBehaviour
{

    public Transform Fl, FR, RL, RR;
    float rotationSpeed = 600f;
    [HideInInspector]
    public bool isStopped;
    // Update is called once per frame
    void Update()
    {
        if (!isStopped)
        {
            Fl.Rotate(Vector3.right * Time.deltaTime * rotationSpeed, Space.Self);
            FR.Rotate(Vector3.right * Time.deltaTime * rotationSpeed, Space.Self);
            RL.Rotate(Vector3.right * Time.deltaTime * rotationSpeed, Space.Self);
            RR.Rotate(Vector3.right * Time.deltaTime * rotationSpeed, Space.Self);
        }
    }
}
