/*
 * Applies the configured sorting layer name and order to this object's TrailRenderer once at
 * Start, so the trail draws in the chosen layer.
 */
using UnityEngine;

public class TrailRendererSortingLayer : MonoBehaviour
{
    public string layerName = null;
    public int orderInLayer = 0;

    private TrailRenderer trail = null;

    private void Start()
    {
        trail = GetComponent<TrailRenderer>();
        trail.sortingLayerName = layerName;
        trail.sortingOrder = orderInLayer;
    }
}
