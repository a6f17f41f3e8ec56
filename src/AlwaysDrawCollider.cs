/*
 * Draws the sibling CircleCollider2D as a wire sphere in the editor while this component is
 * enabled, scaling its radius by the x scale only.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class AlwaysDrawCollider : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnDrawGizmos()
    {
        if (enabled)
        {
            Gizmos.DrawWireSphere(transform.position, GetComponent<CircleCollider2D>().radius * transform.localScale.x);
        }
    }
}
