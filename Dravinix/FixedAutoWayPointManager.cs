/*
 * Holds an ordered loop of waypoints and tracks an entity's place in it through
 * entity.currentFixedPointIndex. FindClosest sets that index to the nearest waypoint, and
 * FixedPickNextWayPoint advances it and wraps around. list must not be empty, since both methods
 * index it directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class FixedAutoWayPointManager : MonoBehaviour {
	
	public bool isDrawLine;
	public List<Transform> patrolParent = new List<Transform>();
	public List<Transform> list  = new List<Transform>();
	
	void Awake(){

	}
	
	public Transform FindClosest(ref AIEntity entity,Vector3 pos){

		Transform curTarget = list[0];
		int index = 0;
		float dist = Vector3.Distance(curTarget.position, pos);
		// Index 0 seeds the search, and the strict comparison keeps the earliest of equally near
		// points.
		for (int i = 0, l = list.Count; i < l; i++) {
			Transform trans = list [i];
			float thisDist = Vector3.Distance(trans.position, pos);
			if(thisDist < dist){
				dist = thisDist;
				curTarget = trans;
				index = i;
			}
		}

		entity.currentFixedPointIndex = index;
		return curTarget;
	}
	
	public Transform FixedPickNextWayPoint(ref AIEntity entity){
		// Wraps around: with 4 points, index 3 goes back to 0.
		if(entity.currentFixedPointIndex == list.Count - 1){
			entity.currentFixedPointIndex = 0;
		}else{
			entity.currentFixedPointIndex++;
		}
		
		return list[entity.currentFixedPointIndex];
	}
}
