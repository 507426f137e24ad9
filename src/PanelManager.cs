/*
 * Holds an inspector-editable list of BallTrailWrapper entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelManager : MonoBehaviour {

	public List<BallTrailWrapper> ballList;
}
