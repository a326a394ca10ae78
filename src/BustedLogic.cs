using SWS;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A thief car is busted after staying within 4 units of the bike for 3 seconds in a row; leaving
/// that range resets the timer and its speed.
/// </summary>
public class BustedLogic : MonoBehaviour
{
    private splineMove splineProperties;
    float timer;
    public GameObject bike;
    public GameObject Manager;
    float currentLevelSpeed;
    float speed;
    bool isTriggered;
    bool busted;
    // Use this for initialization
    void Start()
    {
        splineProperties = GetComponent<splineMove>();
        currentLevelSpeed = splineProperties.speed;

    }

    // Update is called once per frame
    void Update()
    {

        if (Vector3.Distance(transform.position, bike.transform.position) <= 4f && !busted)
        {
            timer += Time.deltaTime;

            if (timer >= 3)
            {
                Debug.Log("Busted");
                GetComponent<CarWheelRotation>().isStopped = true;
                busted = true;
                // Removing the car from the manager's list is what ScriptManager counts as a bust.
                List<GameObject> cars = Manager.GetComponent<ScriptManager>().Cars;
                cars.Remove(this.gameObject);

                // The bike's look target moves to the first car still left.
                if (cars.Count >= 1)
                {
                    bike.GetComponentInChildren<LookAtTargetController>().Target = Manager.GetComponent<ScriptManager>().Cars[0].transform;
                }
                // The busted flag keeps later frames from touching the car during its one second
                // before removal.
                Destroy(this.gameObject, 1);
            }
            // speed is 0 until the car first leaves range, so a car that starts close is not
            // slowed; otherwise it loses 0.1 per frame down to 0, where its wheels stop.
            if (splineProperties.speed > 0 && speed > 0)
            {
                speed = Mathf.Max(speed - 0.1f, 0);
                splineProperties.ChangeSpeed(speed);
            }
            else if (speed.Equals(0))
            {
                GetComponent<CarWheelRotation>().isStopped = true;
            }
        }

        else if (!busted)
        {
            timer = 0;
            splineProperties.ChangeSpeed(currentLevelSpeed);
            speed = currentLevelSpeed;
            GetComponent<CarWheelRotation>().isStopped = false;
        }
    }


}
