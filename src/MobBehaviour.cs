/*
 * Moves traffic objects forward along z at a fixed speed and keeps a static list of live ones.
 * NukeMobs uses that list to blow up the ones ahead of the player. BeThereInTime moves an object
 * back along its path so that it reaches a given z after a given time; objects more than 35 units
 * behind the player are destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class MobBehaviour : MonoBehaviour
{
    /// <summary>
    /// This list is shared by every instance; Start adds to it and OnDestroy removes from it.
    /// </summary>
    public static List<GameObject> activeMobs = new List<GameObject>();
    public float speed;

    Vector3 position;
    Vector3 targetPosition;
    float x;
    void Start()
    {
        activeMobs.Add(gameObject);
    }

    void OnDestroy()
    {
        activeMobs.Remove(gameObject);
    }

    float startTime;
    float time;
    Color color;
    public void BeThereInTime(float z, float time)
    {
        color = new Color(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f));
        startTime = Time.time;
        this.time = time;
        x = Random.Range(-0.2f, 0.2f);
        position = transform.position;
        targetPosition = position;
        targetPosition.z = z;
        targetPosition.x += x;
        // Setting the object speed × time short of z makes it arrive on time: speed 10 and time 2
        // place it 20 units back. The random x offset only affects the gizmo target.
        position.z = z - speed * time;
        transform.position = position;
    }

    void OnDrawGizmos()
    {
        if (Time.time < startTime + time)
        {
            Gizmos.color = color;
            Gizmos.DrawLine(transform.position + Vector3.right * x, targetPosition);
        }
    }

    void FixedUpdate()
    {
        if (GameManager.instance.pause)
            return;
        position = rigidbody.position;
        position.z += speed * Time.fixedDeltaTime;
        rigidbody.MovePosition(position);
        if (transform.position.z < GameManager.instance.playerTransform.position.z - 35)
        {
            Destroy(gameObject);
        }
    }

    public void DestroyMe(float t = 0)
    {
        StartCoroutine(DelayedDestroy(t));
    }

    IEnumerator DelayedDestroy(float t)
    {
        yield return new WaitForSeconds(t);
        // Turning the component off stops the FixedUpdate movement. Renderers and colliders are
        // disabled so the object vanishes while its explosion and sound play out over the 5 s
        // wait.
        enabled = false;
        transform.FindChild("exp").particleSystem.Play();
        if (SingletonBehaviour<SoundManager>.instance.sound)
            GetComponent<AudioSource>().Play();

        foreach (MeshRenderer mr in transform.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }
        foreach (Collider c in transform.GetComponentsInChildren<Collider>())
        {
            c.enabled = false;
        }
        yield return new WaitForSeconds(5);
        Destroy(gameObject);

    }

    /// <summary>
    /// Also calls DelayGeneration(10). Each object ahead is delayed by its distance, at 0.005 s per
    /// unit when x &lt; 0 and 0.02 otherwise, so one 100 units away at positive x goes after 2 s.
    /// </summary>
    public static void NukeMobs()
    {
        SingletonBehaviour<MobManager>.instance.DelayGeneration(10);
        foreach (GameObject obj in activeMobs)
        {
            if (obj.transform.position.z > GameManager.instance.playerTransform.position.z)
            {
                obj.GetComponent<MobBehaviour>().DestroyMe(
                    Vector3.Distance(obj.transform.position, GameManager.instance.playerTransform.position) * (obj.transform.position.x < 0 ? 0.005f : 0.02f));
            }
        }
    }

    public void stopCar()
    {
        // With speed at 0 the object stays in place and is removed once the player is 35 units
        // past it.
        slowDownCar();
    }

    void slowDownCar()
    {
        speed = 0;
    }


}
