/*
 * Controls one pipe obstacle. `placePipe` positions it and records `pipeMath` (z position, height
 * of the opening's centre, opening size). `Update` then drives three independent timed effects: a
 * fade-in that ramps alpha under the sorting shader and then switches to the solid one, a resize
 * toward a new centre and opening, and an animate-out that slides the two halves apart. When the
 * character enters the trigger, `inTriggered` scores the pass unless the pipe was ignored and asks
 * `layoutEngine` to replace the first pipe.
 */
using UnityEngine;

[System.Serializable]
public class pipeController : MonoBehaviour
{
    public GameObject pipeUpper;
    public GameObject pipeLower;
    public GameObject pipeSet;
    public GameObject pipeBridget;
    public GameObject bridgeDeck;
    public GameObject pipeBase;
    public GameObject railingLeft;
    public GameObject railingRight;
    public GameObject pipePlatform;
    public GameObject groundPlane;

    /// <summary>
    /// Renderers whose material alpha `setOpacity` changes; this list is separate from the eight
    /// renderers whose shader `setShader` swaps.
    /// </summary>
    public GameObject[] fadeObjects;

    public Shader transparentShaderSort;
    public Shader transparentShaderSolid;

    private bool animatingOut;
    private float animateOutStartTime;
    private float animateOutDuration;

    /// <summary>
    /// Distance each half travels away from the opening during animate-out.
    /// </summary>
    private float pipeMovementDistance;

    /// <summary>
    /// Half the opening size, positive for the upper half and negative for the lower, around
    /// `pipeSet`; animate-out starts from these values.
    /// </summary>
    private float pipePositionUpper;
    private float pipePositionLower;

    private bool fadeInActive;
    private float fadeInStartTime;
    private float fadeInDuration;

    private bool shaderIsSolid;

    private bool wasIgnored;

    /// <summary>
    /// Packs x = world z position, y = height of the opening's centre, z = opening size.
    /// </summary>
    private Vector3 pipeMath;

    private Vector3 pipeMathAdjusted;

    private float adjustmentDuration;

    private bool isAdjusting;
    private float adjustStartTime;

    /// <summary>
    /// Durations are in seconds and are compared against `Time.timeSinceLevelLoad`.
    /// </summary>
    public pipeController()
    {
        animateOutDuration = 2.2f;
        pipeMovementDistance = 15;
        fadeInDuration = 2;
        adjustmentDuration = 0.5f;
    }

    public virtual void Awake()
    {
        fadeInActive = false;
    }

    /// <summary>
    /// Animate-out only advances while the character is active. Its progress comes from elapsed
    /// time since the start, so after a pause the halves jump to wherever the timeline has reached.
    /// </summary>
    public virtual void Update()
    {
        if (animatingOut && characterController.characterActive)
        {
            manageAnimateOut();
        }
        if (fadeInActive)
        {
            manageFadeIn();
        }
        if (isAdjusting)
        {
            manageAdjustment();
        }
    }

    /// <summary>
    /// A request made while an adjustment is running is dropped, so the first target stands until
    /// it completes.
    /// </summary>
    public virtual void adjustPipeSize(Vector3 newPipeMath)
    {
        if (isAdjusting)
        {
            return;
        }
        isAdjusting = true;
        adjustStartTime = Time.timeSinceLevelLoad;
        pipeMathAdjusted = newPipeMath;
    }

    public virtual void manageAdjustment()
    {
        // Example: 0.25 s into the 0.5 s adjustment, t is 0.5 and SmoothStep gives 0.5. Growing
        // the opening from 4 to 6 then gives 5, so the halves sit at ±2.5.
        float smoothTime = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - adjustStartTime) / adjustmentDuration);
        pipePositionUpper = Mathf.Lerp(pipeMath.z, pipeMathAdjusted.z, smoothTime) * 0.5f;
        pipePositionLower = -Mathf.Lerp(pipeMath.z, pipeMathAdjusted.z, smoothTime) * 0.5f;
        pipeUpper.transform.localPosition = new Vector3(0, pipePositionUpper, 0);
        pipeLower.transform.localPosition = new Vector3(0, pipePositionLower, 0);
        pipeSet.transform.localPosition = new Vector3(0, Mathf.Lerp(pipeMath.y, pipeMathAdjusted.y, smoothTime), 0);
        // Only y and z are committed; x keeps the position given to `placePipe`.
        if (smoothTime >= 1)
        {
            pipeMath.y = pipeMathAdjusted.y;
            pipeMath.z = pipeMathAdjusted.z;
            isAdjusting = false;
        }
    }

    /// <summary>
    /// Clears the animate-out and ignored flags so a reused pipe starts fresh at its new place.
    /// </summary>
    public virtual void placePipe(float posZ, float posY, float openingDistance, bool fadeIn, string name)
    {
        animatingOut = false;
        wasIgnored = false;
        transform.position = new Vector3(0, 0, posZ);
        pipeSet.transform.localPosition = new Vector3(0, posY, 0);
        // Lowers `pipeBridget` by `coreController.groundOffset` relative to the pipe root.
        pipeBridget.transform.localPosition = new Vector3(0, -coreController.groundOffset, 0);
        pipePositionUpper = openingDistance * 0.5f;
        pipePositionLower = -openingDistance * 0.5f;
        pipeUpper.transform.localPosition = new Vector3(0, pipePositionUpper, 0);
        pipeLower.transform.localPosition = new Vector3(0, pipePositionLower, 0);
        pipeMath = new Vector3(posZ, posY, openingDistance);
        if (fadeIn)
        {
            // The sorting shader must be set before `setOpacity`, because `setOpacity` does
            // nothing while the solid shader is active.
            setShader(false);
            setOpacity(0);
            fadeInStartTime = Time.timeSinceLevelLoad;
            fadeInActive = true;
        }
        else
        {
            setShader(true);
        }
    }

    public virtual Vector3 getPipeMath()
    {
        return pipeMath;
    }

    /// <summary>
    /// Does nothing outside active gameplay. An ignored pipe is already animating out, but it is
    /// still handed to `layoutEngine` for replacement.
    /// </summary>
    public virtual void wasTriggered()
    {
        if (!coreController.gameplayActive)
        {
            return;
        }
        if (!wasIgnored)
        {
            animateOut();
        }
        layoutEngine.replaceFirstPipe();
    }

    public virtual void animateOut()
    {
        animatingOut = true;
        animateOutStartTime = Time.timeSinceLevelLoad;
    }

    public virtual void manageAnimateOut()
    {
        float smoothTime = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animateOutStartTime) / animateOutDuration);
        // SmoothStep clamps its progress value, so the halves stop at the full distance. Example:
        // upper start 2, at 1.1 s of 2.2 s the upper half is at 2 + 7.5 = 9.5.
        float moveUpper = Mathf.SmoothStep(pipePositionUpper, pipePositionUpper + pipeMovementDistance, (Time.timeSinceLevelLoad - animateOutStartTime) / animateOutDuration);
        float moveLower = Mathf.SmoothStep(pipePositionLower, pipePositionLower - pipeMovementDistance, (Time.timeSinceLevelLoad - animateOutStartTime) / animateOutDuration);
        pipeUpper.transform.localPosition = new Vector3(0, moveUpper, 0);
        pipeLower.transform.localPosition = new Vector3(0, moveLower, 0);
        if (smoothTime >= 1)
        {
            animatingOut = false;
        }
    }

    /// <summary>
    /// Returns early while `shaderIsSolid` is true, so opacity only changes under the sorting
    /// shader.
    /// </summary>
    public virtual void setOpacity(float opac)
    {
        if (shaderIsSolid)
        {
            return;
        }
        for (int i = 0; i < fadeObjects.Length; i++)
        {
            Color color = fadeObjects[i].renderer.material.color;
            color.a = opac;
            fadeObjects[i].renderer.material.color = color;
        }
    }

    public virtual void manageFadeIn()
    {
        // Reduces to elapsed / duration. Example: 1 s into the 2 s fade gives (100 − 100 × 0.5) ×
        // 0.01 = 0.5. The value can pass 1 on the last frame.
        float currentOpacity = (100 - 100 * ((fadeInStartTime + fadeInDuration - Time.timeSinceLevelLoad) / fadeInDuration)) * 0.01f;
        setOpacity(currentOpacity);
        if (currentOpacity >= 1)
        {
            fadeInActive = false;
            // Sets alpha to exactly 1 before switching to the solid shader, since `setOpacity` is
            // ignored afterwards.
            setOpacity(1);
            setShader(true);
        }
    }

    public virtual void setShader(bool useSolidShader)
    {
        shaderIsSolid = useSolidShader;
        Shader newShader = null;
        if (useSolidShader)
        {
            newShader = transparentShaderSolid;
        }
        else
        {
            newShader = transparentShaderSort;
        }
        pipeUpper.renderer.material.shader = newShader;
        pipeLower.renderer.material.shader = newShader;
        bridgeDeck.renderer.material.shader = newShader;
        pipeBase.renderer.material.shader = newShader;
        railingLeft.renderer.material.shader = newShader;
        railingRight.renderer.material.shader = newShader;
        pipePlatform.renderer.material.shader = newShader;
        groundPlane.renderer.material.shader = newShader;
    }

    /// <summary>
    /// A pass is scored only for a pipe that was not ignored; the trigger is handled either way.
    /// </summary>
    public virtual void inTriggered()
    {
        if (!wasIgnored)
        {
            coreController.pipePassed();
        }
        wasTriggered();
    }

    /// <summary>
    /// Sends the pipe away without scoring; repeat calls have no effect.
    /// </summary>
    public virtual void ignore()
    {
        if (wasIgnored)
        {
            return;
        }
        animateOut();
        wasIgnored = true;
    }
}
