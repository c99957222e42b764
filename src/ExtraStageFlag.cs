using UnityEngine;

/// <summary>
/// Marker of one extra-floor stage; ExtraClearFlag matches stageID with the cleared ID.
/// </summary>
public class ExtraStageFlag : MonoBehaviour {

	public int stageID;
}
