/*
 * Picks the mesh material once at Awake by resource name, loading HighMaterial at quality level 3
 * or above and StandardMaterial below it.
 */
using UnityEngine;

public class QualityMaterials : MonoBehaviour {

	public string StandardMaterial;
	public string HighMaterial;
	// Use this for initialization
    private void Awake()
    {
        // Level 3 is what QualityStartup sets for "Details Full".
        if (QualitySettings.GetQualityLevel() >= 3)
        {
            GetComponent<MeshRenderer>().material = (Material)Resources.Load(HighMaterial);
        }
        else
        {
            GetComponent<MeshRenderer>().material = (Material)Resources.Load(StandardMaterial);
        }
    }
}
