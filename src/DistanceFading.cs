/*
 * Fades this sprite by its distance to the target: each frame it sets a white color whose alpha
 * falls linearly as the target gets farther away.
 */
using UnityEngine;


public class DistanceFading : MonoBehaviour
{
    [SerializeField] private float fadeDistance = 50;
    [SerializeField] private GameObject target;

    private Color col;

    private void Start()
    {
        col = gameObject.GetComponent<SpriteRenderer>().color;
        col.a = 0;
    }

    private void Update()
    {
        float distance = Vector3.Distance(gameObject.transform.position, target.transform.position);
        // Equals 1 - distance / fadeDistance, so distance 25 with fadeDistance 50 gives 0.5, and
        // at 50 or beyond alpha is zero or below.
        float a = 1f - (1f / (fadeDistance / distance));
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, a);
    }
}
