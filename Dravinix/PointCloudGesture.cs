/*
 * Carries a matched template, its match distance and score, and raw and normalized point lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointCloudGesture : DiscreteGesture
{
    public PointCloudGestureTemplate RecognizedTemplate;
    public float MatchDistance;
    public float MatchScore;
    /// <summary>
    /// Both lists start with capacity 64.
    /// </summary>
    public List<PointCloudRegognizer.Point> RawPoints = new List<PointCloudRegognizer.Point>( 64 );
    public List<PointCloudRegognizer.Point> NormalizedPoints = new List<PointCloudRegognizer.Point>( 64 );
}
