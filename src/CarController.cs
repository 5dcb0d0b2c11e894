/*
 * Drives an AI car toward path nodes in physics steps, but only while recording is on and the game
 * is neither paused nor in the PController istart state. When recording is off, it just rebuilds
 * its node list and retargets the nearest node. When recording is on and after delay, it casts
 * rays ahead to brake for obstacles, or otherwise eases speed up or down. It then steers toward
 * its target and moves forward, taking the next node within 6 units and returning to its first
 * node once the list is empty.
 */
using UnityEngine;
using System;

public class CarController : AIPathFinder
{

    public bool hit = false;
    public float delay = 0f;

    private float timer = 0;
    GameManager _gameManager;
    PController pController;
    Transform initialPath;
    bool once = true;
    protected override void OnStart()
    {

        // tempPaths must hold at least one node here, and that node is kept for the return trip.
        initialPath = tempPaths[0];
        speed = UnityEngine.Random.Range(5f, 10f);
        
        _gameManager = GameManager.instance;
        pController = PController.instance;
        base.OnStart();
        // Assigned after base.OnStart, so the obstacle rays use a length of 5.
        rayLength = 5;
    }

    protected override void OnFixedUpdate()
    {

        if (_gameManager.isPaused)
        {
            return;
        }
        if(PController.instance.istart)
        {
            return;
        }

        base.OnFixedUpdate();

        // The car does not move in this branch. Every step it clears tempPaths, calls AddToList
        // and retargets the nearest node of its type.
        if (!RecordManager.instance.isRecording){
            tempPaths.Clear();

          AddToList();
            currentTarget = SearchNearest(transform, type);          
            return;
        }      

        //ray cast to check obstacle
        timer += Time.fixedDeltaTime;
        // timer only advances while recording, so delay holds the car in place for that many
        // seconds of recording.
        if (currentTarget != null && timer >= delay)
        {
            Vector3 dir = (currentTarget.position - transform.position).normalized;
            float distance = (currentTarget.position - transform.position).magnitude;
            RaycastHit hit;
            // Bits 8, 14, 15 and 16 set, i.e. 256+16384+32768+65536 = 114944.
            int mask = (1 << 8) + (1 << 14) + (1 << 15) + (1 << 16);
            Vector3 rayYOffsetFromCenter = Vector3.up * 0.7f;

            // Three rays start 0.7 units up: one straight ahead and one angled about 17° to each
            // side (forward ± 0.3·right). Short-circuiting leaves hit as the first ray that
            // struck.
            if (Physics.Raycast(transform.position + rayYOffsetFromCenter, transform.forward, out hit, rayLength, mask) ||
                Physics.Raycast(transform.position + rayYOffsetFromCenter, transform.forward + transform.right * 0.3f, out hit, rayLength, mask) ||
                Physics.Raycast(transform.position + rayYOffsetFromCenter, transform.forward + -transform.right * 0.3f, out hit, rayLength, mask))
            {
                // Hits on the car's own transform are ignored.
                if (hit.transform != transform)
                {
                    // Brakes by 6 units/s² while blocked, down to a stop. The clamp in the clear
                    // branch does not run here.
                    speed = Mathf.Max(speed - 6f * Time.fixedDeltaTime, 0f);
                }
            }
            else
            {
                // Approaching these named nodes, the car slows by 1 to 2 units/s², while elsewhere
                // it speeds up by the same range.
                if (currentTarget.name.Contains("CarNodeA1") ||
                    currentTarget.name.Contains("CarNodeA7") ||
                    currentTarget.name.Contains("CarNodeA10") ||
                    currentTarget.name.Contains("CarNodeA14") ||
                    currentTarget.name.Contains("CarNodeB1") ||
                    currentTarget.name.Contains("CarNodeB6") ||
                    currentTarget.name.Contains("CarNodeB9") ||
                    currentTarget.name.Contains("CarNodeB14")
                    )
                {
                    speed -= Time.fixedDeltaTime * UnityEngine.Random.Range(1f, 2f);
                }
                else {
                    speed += Time.fixedDeltaTime * UnityEngine.Random.Range(1f, 2f);
                }

                // The upper bound is redrawn every step, so top speed jitters between 7 and 10,
                // e.g. speed 9.5 with a bound of 8.2 becomes 8.2.
                speed = Mathf.Clamp(speed, 3f, UnityEngine.Random.Range(7f, 10f));
            }

            // Zeroing y keeps LookRotation turning the car only around the vertical axis.
            dir.y = 0;
            Quaternion rot = Quaternion.LookRotation(dir);
            // A factor of 0.04 at 0.02-second steps turns the car gradually, so it arcs toward the
            // node.
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.fixedDeltaTime * 2);
           
            // Movement follows the current facing, not dir, so the car steers instead of sliding
            // sideways.
            transform.position += transform.forward * Time.fixedDeltaTime * speed;
           
            // distance was measured before this step's move.
            if (distance < 6f && tempPaths.Count > 0)
            {
               currentTarget = SearchNearest(transform, type);

                
            }

            // With no nodes left, the car heads back to initialPath and rebuilds the list once
            // within 6 units of it.
            if (tempPaths.Count == 0)
            {

                currentTarget = initialPath;
                if ((currentTarget.transform.position - transform.position).magnitude < 6f)
                {
                    AddToList();
                    currentTarget = SearchNearest(transform, type);
                }
               
            }
        }

    }
}
