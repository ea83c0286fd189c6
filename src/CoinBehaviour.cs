/*
 * Animates a pickup that spins and bobs in place until the Player-tagged object touches it.
 * OnTriggerEnter sets collected and starts Collect, which flies the coin to a point in camera
 * space and then awards score, bonus charge and a coin before removing the object. Update stops
 * changing the height once collected is set, so from then on Collect alone moves it.
 */
using UnityEngine;
using System.Collections;

public class CoinBehaviour : MonoBehaviour
{
    private Vector3 position;
    Transform monetka;
    Transform particle;
    bool collected;
    Vector3 target;
    Vector3 v = Vector3.zero;

    void Start()
    {
        // This is a camera-local position, because Collect parents the coin to the main camera; y
        // falls between 1.6 and 1.8.
        target = new Vector3(-4, Random.Range(0.8f, 1) + 0.8f, 5.1f);
        monetka = transform.FindChild("monetka");
        particle = transform.FindChild("particle");
    }
    void Update()
    {
        if (GameManager.instance.pause)
            return;
        monetka.Rotate(Vector3.forward, 2);
        if (!collected)
        {
            position = transform.position;
            position.y = Mathf.Sin(GameManager.instance.gameTime * 3.14f) * 0.1f + 0.5f;
            transform.position = position;
        }
        // Any coin more than 15 units behind the player along z is destroyed, whether or not it
        // was collected.
        if (transform.position.z < GameManager.instance.playerTransform.position.z - 15)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            collected = true;
            StartCoroutine("Collect");
        }
    }

    IEnumerator Collect()
    {
        transform.parent = Camera.main.transform;
        collider.enabled = false;
        // The base award is 9, which becomes 18 while GameManager reports the opposite lane.
        GameManager.instance.AddScore(9 * (GameManager.instance.oppositeLane ? 2 : 1));

        SingletonBehaviour<SoundManager>.instance.CoinPickUp();
        // The loop ends within 0.1 of the target. While paused the coin holds still, but the loop
        // keeps yielding each frame.
        while (Vector3.Distance(transform.localPosition, target) > 0.1f)
        {
            if (!GameManager.instance.pause)
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, target, ref v, 0.15f);
            yield return new WaitForEndOfFrame();
        }
        particle.particleSystem.Play();
        monetka.gameObject.SetActive(false);
        SingletonBehaviour<BonusManager>.instance.bonusPowerCharge += 0.04f;
        GameManager.instance.coins++;
        // The two-second wait lets the particle burst finish before the object is destroyed.
        yield return new WaitForSeconds(2);

        Destroy(gameObject);
    }

}
