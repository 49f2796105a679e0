/*
 * TV that streams icons toward a target while the player is near. Coming in range or interacting
 * starts one spawning coroutine and leaving range stops it. Each cycle takes a random group of
 * icons from a pool, starts each moving toward iconMoveTarget with a random sprite, spaces them by
 * iconSpawnDelay, and pauses iconGroupSpawnDelay between groups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TVController : MonoBehaviour, IInteractable
{
    public GameObject iconSpawner;
    public GameObject iconMoveTarget;
    public ObjectPool tvIconPool;
    public float iconMoveSpeed = 2.5f;
    public float iconSpawnDelay = 0.5f;
    public float iconGroupSpawnDelay = 3.0f;
    private int numberOfIconsToSpawnLimit = 5;
    /// <summary>
    /// Null means no spawning loop is running; it keeps a second loop from starting.
    /// </summary>
    private Coroutine coroutineRef;

    private IEnumerator SpawnIcons() 
    {
        while (true) {
            // Random.Range with ints excludes the maximum, so the + 1 makes the group size 1 to 5.
            int numberOfIconsToSpawn = Random.Range(1, numberOfIconsToSpawnLimit + 1);
            for (int i = 0; i < numberOfIconsToSpawn; i++)
            {
                GameObject icon = tvIconPool.Create(iconSpawner.transform.position);
                // If the pool returns null the icon is skipped, but the delay below still runs.
                if (icon != null) {
                    IconBehavior iconBehavior = icon.GetComponent<IconBehavior>();
                    iconBehavior.SetRandomSprite();
                    iconBehavior.StartMove(iconMoveTarget, iconMoveSpeed);
                }
                // The delay follows every attempt, so with defaults a group of 4 takes 2 s, then 3
                // s more before the next group.
                yield return new WaitForSeconds(iconSpawnDelay);
            }

            yield return new WaitForSeconds(iconGroupSpawnDelay);
        }
    }

    private void StartIconSpawning()
    {
        if (coroutineRef == null)
        {
            coroutineRef = StartCoroutine(SpawnIcons());
        }
    }

    private void StopIconSpawning()
    {
        if (coroutineRef != null)
        {
            StopCoroutine(coroutineRef);
            // Clearing the reference lets the next StartIconSpawning begin a fresh loop with a new
            // group.
            coroutineRef = null;
        }
    }

    public bool Interact(Interactor interactor)
    {
        StartIconSpawning();
        return true;
    }

    public bool OnInRange(Interactor interactor)
    {
        StartIconSpawning();
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        StopIconSpawning();
        return true;
    }
}
