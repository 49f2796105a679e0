/*
 * Moves an icon toward a target GameObject each frame and then removes it, returning it to its
 * object pool when it has one and destroying it otherwise. StartMove stores the target and speed
 * that the movement coroutine reads every frame. Awake caches the SpriteRenderer that
 * SetRandomSprite uses.
 */
using System.Collections;
using UnityEngine;

public class IconBehavior : MonoBehaviour
{
    public Sprite[] sprites;
    
    private SpriteRenderer sr;
    private GameObject moveTarget;
    private float moveSpeed;

    private void Awake()
    {
        this.sr = GetComponent<SpriteRenderer>();
    }

    private void ReleaseIcon()
    {
        var pooled = GetComponent<ObjectPool.PooledObject>();
        if (pooled != null)
        {
            pooled.Release();
        }
        else
        {
			Object.Destroy(this.gameObject);
        }
    }

    private IEnumerator MoveOverSpeed()
    {
        // MoveTowards never overshoots, so the icon lands exactly on the target and the loop ends;
        // the target is re-read every frame, so a moving target is followed.
        while (transform.position != this.moveTarget.transform.position)
        {
            // The step is speed times frame time, e.g. speed 10 over a 0.02 s frame moves 0.2
            // units.
            transform.position = Vector3.MoveTowards(transform.position, this.moveTarget.transform.position, this.moveSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        
        this.ReleaseIcon();
    }

    private IEnumerator MoveOverSeconds(float seconds)
    {
        float elapsedTime = 0;
        Vector3 startingPos = transform.position;
        while (elapsedTime < seconds)
        {
            transform.position = Vector3.Lerp(startingPos, this.moveTarget.transform.position, (elapsedTime / seconds));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // The last Lerp fraction stays below 1, so the icon is snapped onto the target here.
        transform.position = this.moveTarget.transform.position;
        this.ReleaseIcon();
    }

    public void SetRandomSprite()
    {
        // The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
        // picked.
        this.sr.sprite = this.sprites[Random.Range(0, sprites.Length)];
    }

    public void StartMove(GameObject target, float speed)
    {
        this.moveTarget = target;
        this.moveSpeed = speed;
        StartCoroutine(MoveOverSpeed());
    }
}
