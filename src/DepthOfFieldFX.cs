/*
 * Switches the depth of field effect on the attached post-processing profile, and turns it off at
 * start.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class DepthOfFieldFX : MonoBehaviour {

    private PostProcessingBehaviour post_processing_behaviour;

	void Start () {
         post_processing_behaviour =  GetComponent<PostProcessingBehaviour>();
        EnableDepth(false);
	}
	
	public void EnableDepth(bool enable_blur)
    {
        post_processing_behaviour.profile.depthOfField.enabled = enable_blur;
    }
}
