/*
 * Flies this object as a free-look viewer on each physics step while SaveLoad.camerapause is
 * false. The scene object named Mouse is placed under the cursor and then pushed far along that
 * direction, and the object turns smoothly toward it. W, A, S, D, E and Q move it along the main
 * camera's axes by SaveLoad.speed, and the scroll wheel tunes that speed.
 */
using UnityEngine;

public class Cameracliqerio : MonoBehaviour
{
    private Transform mouse;
    private Vector3 relCameraPos;
    private Vector3 transformer;
    private CharacterController controller;
    public float smooth = 0.525047f;

    void Awake()
    {
        mouse = GameObject.Find("Mouse").transform;
        controller = transform.GetComponent<CharacterController>();
    }

    void FixedUpdate()
    {
        if (SaveLoad.camerapause == false)
        {
            // Keeping the Mouse object's current screen depth lets ScreenToWorldPoint put it under
            // the cursor without changing its distance from the camera.
            float distance = Camera.main.WorldToScreenPoint(mouse.transform.position).z;
            mouse.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance));
            // Takes the unit direction from this object to the cursor point and scales it to about
            // 100000 units, so the look target lies far out along the line through the cursor.
            relCameraPos = (mouse.position - transform.position).normalized * 100000.52f + transform.position;
            if (Input.GetKey("a"))
            {
                // The step is SaveLoad.speed per physics step and is not scaled by time, so a
                // speed of 2 moves 2 units every fixed step.
                controller.Move(-Camera.main.transform.right * SaveLoad.speed);
            }
            if (Input.GetKey("d"))
            {   
                controller.Move(Camera.main.transform.right * SaveLoad.speed);
            }
            if (Input.GetKey("s"))
            {
                controller.Move(-Camera.main.transform.forward * SaveLoad.speed);
            }
            if (Input.GetKey("w"))
            {
                controller.Move(Camera.main.transform.forward * SaveLoad.speed);
            }

            if (Input.GetKey("e"))
            {
                controller.Move(Camera.main.transform.up * SaveLoad.speed);
            }
            if (Input.GetKey("q"))
            {
                controller.Move(-Camera.main.transform.up * SaveLoad.speed);
            }
            mouse.position = relCameraPos;
            SmoothLookAt();
            // Below the wheel, speed falls by 1 while above 1 and by 0.1 at or below 1, so
            // scrolling down from 1 gives 0.9.
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                if (SaveLoad.speed > 1)
                {
                    SaveLoad.speed -= 1;
                }
                else if (SaveLoad.speed <= 1 && SaveLoad.speed > 0)
                {
                    SaveLoad.speed -= 0.1f;
                }
            }

            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                // Speed rises by 1 from 1 up to 30, so 29 goes to 30 and 30 stays put; below 1 it
                // rises by 0.1. A value raised by the first check is at least 2, so it skips the
                // second.
                if (SaveLoad.speed < 30 && SaveLoad.speed >= 1)
                {
                    SaveLoad.speed += 1;
                }
                if (SaveLoad.speed < 1)
                {
                    SaveLoad.speed += 0.1f;
                }
            }
        }
    }
    void SmoothLookAt()
    {
        
        Vector3 relPlayerPosition = mouse.position - transform.position;
        Quaternion lookAtRotation = Quaternion.LookRotation(relPlayerPosition, Vector3.up);
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so with smooth 0.525 and a 0.02
        // step each call closes about 1% of the remaining angle.
        transform.rotation = Quaternion.Lerp(transform.rotation, lookAtRotation, smooth * Time.deltaTime);
    }
}
