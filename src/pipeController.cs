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

    public GameObject[] fadeObjects;

    public Shader transparentShaderSort;
    public Shader transparentShaderSolid;

    private bool animatingOut;
    private float animateOutStartTime;
    private float animateOutDuration;

    private float pipeMovementDistance;

    private float pipePositionUpper;
    private float pipePositionLower;

    private bool fadeInActive;
    private float fadeInStartTime;
    private float fadeInDuration;

    private bool shaderIsSolid;

    private bool wasIgnored;

    private Vector3 pipeMath;

    private Vector3 pipeMathAdjusted;

    private float adjustmentDuration;

    private bool isAdjusting;
    private float adjustStartTime;

    /// <summary>
    /// Defaults: pipes slide 15 units apart over 2.2 seconds, fade in over 2 seconds, and resize
    /// over 0.5 seconds.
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

    public virtual void Update()
    {
        // The slide-apart pauses while the character is inactive, but its timing still uses level
        // time, so it resumes at a later point.
        if ((animatingOut && characterController.characterActive))
        {
            manageAnimateOut();
        }
        if ((fadeInActive))
        {
            manageFadeIn();
        }
        if ((isAdjusting))
        {
            manageAdjustment();
        }
    }

    /// <summary>
    /// A resize requested while another is running is dropped, not queued.
    /// </summary>
    public virtual void adjustPipeSize(Vector3 newPipeMath)
    {
        if ((isAdjusting))
        {
            return;
        }
        isAdjusting = (bool)(true);
        adjustStartTime = (float)((Time.timeSinceLevelLoad));
        pipeMathAdjusted = ((Vector3)(newPipeMath));
    }

    public virtual void manageAdjustment()
    {
        // t runs from 0 to 1 over adjustmentDuration. Example: 0.25 s into 0.5 s gives
        // SmoothStep(0.5) = 0.5.
        float smoothTime = (float)((Mathf.SmoothStep(((float)(0)), ((float)(1)), ((float)((Time.timeSinceLevelLoad - adjustStartTime)) / adjustmentDuration))));
        // pipeMath.z is the opening width; each half sits half of it from centre. Example: an
        // opening of 6 puts the pipes at +3 and -3.
        pipePositionUpper = (float)(((Mathf.Lerp(pipeMath.z, pipeMathAdjusted.z, smoothTime) * 0.5f)));
        pipePositionLower = (float)((-(Mathf.Lerp(pipeMath.z, pipeMathAdjusted.z, smoothTime)) * 0.5f));
        pipeUpper.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), pipePositionUpper, ((float)(0)))));
        pipeLower.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), pipePositionLower, ((float)(0)))));
        pipeSet.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), (float)((Mathf.Lerp(pipeMath.y, pipeMathAdjusted.y, smoothTime))), ((float)(0)))));
        // The target is copied into pipeMath only at the end, so it stays the lerp start for the
        // whole resize.
        if ((smoothTime >= 1))
        {
            pipeMath.y = (float)(pipeMathAdjusted.y);
            pipeMath.z = (float)(pipeMathAdjusted.z);
            isAdjusting = (bool)(false);
        }
    }

    /// <summary>
    /// Resets the slide-apart and ignore state so a pipe object can be placed again. pipeMath
    /// stores (z position, y offset, opening width) for later resizes.
    /// </summary>
    public virtual void placePipe(float posZ, float posY, float openingDistance, bool fadeIn, string name)
    {
        animatingOut = (bool)(false);
        wasIgnored = (bool)(false);
        transform.position = ((Vector3)(new Vector3(((float)(0)), ((float)(0)), posZ)));
        pipeSet.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), posY, ((float)(0)))));
        pipeBridget.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), ((float)(-(coreController.groundOffset))), ((float)(0)))));
        pipePositionUpper = (float)((((float)(openingDistance) * 0.5f)));
        pipePositionLower = (float)((-((float)(openingDistance)) * 0.5f));
        pipeUpper.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), pipePositionUpper, ((float)(0)))));
        pipeLower.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), pipePositionLower, ((float)(0)))));
        pipeMath = ((Vector3)(new Vector3(posZ, posY, openingDistance)));
        // Fading pipes use the sorting shader at opacity 0. Otherwise the solid shader is set, and
        // setOpacity does nothing under it.
        if ((fadeIn))
        {
            setShader((bool)(false));
            setOpacity(((float)(0)));
            fadeInStartTime = (float)((Time.timeSinceLevelLoad));
            fadeInActive = (bool)(true);
        }
        else
        {
            setShader((bool)(true));
        }
    }

    public virtual Vector3 getPipeMath()
    {
        return ((Vector3)((Vector3)(pipeMath)));
    }

    /// <summary>
    /// Does nothing outside gameplay. An ignored pipe is already sliding out, so only the first
    /// pipe is replaced.
    /// </summary>
    public virtual void wasTriggered()
    {
        if ((!(coreController.gameplayActive)))
        {
            return;
        }
        if ((!(wasIgnored)))
        {
            animateOut();
        }
        layoutEngine.replaceFirstPipe();
    }

    public virtual void animateOut()
    {
        animatingOut = (bool)(true);
        animateOutStartTime = (float)((Time.timeSinceLevelLoad));
    }

    public virtual void manageAnimateOut()
    {
        float smoothTime = (float)((Mathf.SmoothStep(((float)(0)), ((float)(1)), ((float)((Time.timeSinceLevelLoad - animateOutStartTime)) / animateOutDuration))));
        // SmoothStep clamps t, so the pipes stop 15 units beyond where they started.
        float moveUpper = (float)((Mathf.SmoothStep(pipePositionUpper, pipePositionUpper + pipeMovementDistance, ((float)((Time.timeSinceLevelLoad - animateOutStartTime)) / animateOutDuration))));
        float moveLower = (float)((Mathf.SmoothStep(pipePositionLower, pipePositionLower - pipeMovementDistance, ((float)((Time.timeSinceLevelLoad - animateOutStartTime)) / animateOutDuration))));
        pipeUpper.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), moveUpper, ((float)(0)))));
        pipeLower.transform.localPosition = ((Vector3)(new Vector3(((float)(0)), moveLower, ((float)(0)))));
        if ((smoothTime >= 1))
        {
            animatingOut = (bool)(false);
        }
    }

    /// <summary>
    /// The solid shader skips alpha changes, so opacity can only fade while the sorting shader is
    /// on.
    /// </summary>
    public virtual void setOpacity(float opac)
    {
        if ((shaderIsSolid))
        {
            return;
        }
        int i = 0;
        GameObject[] fadeObjects_ = fadeObjects;
        int l = ((int)(((System.Array)(fadeObjects_)).Length));
        for (; (i < l); (i)++)
        {
            Color color_ = ((Color)(fadeObjects_[((int)(i))].renderer.material.color));
            color_.a = ((float)(opac));
            fadeObjects_[((int)(i))].renderer.material.color = ((Color)(color_));
        }
    }

    public virtual void manageFadeIn()
    {
        // Opacity rises linearly from 0 to 1 over fadeInDuration. Example: 1 s into 2 s gives 1 -
        // 0.5 = 0.5.
        float currentOpacity = (float)((((float)(100) - ((float)(100) * (float)(((float)(fadeInStartTime + fadeInDuration - Time.timeSinceLevelLoad) / fadeInDuration))))*0.01f));
        setOpacity(currentOpacity);
        // At full opacity the solid shader goes back on. setOpacity(1) has to run before
        // setShader, because it does nothing under the solid shader.
        if ((currentOpacity >= 1))
        {
            fadeInActive = (bool)(false);
            setOpacity(((float)(1)));
            setShader((bool)(true));
        }
    }

    public virtual void setShader(bool useSolidShader)
    {
        shaderIsSolid = (bool)(useSolidShader);
        Shader newShader = null;
        if ((useSolidShader))
        {
            newShader = ((Shader)(transparentShaderSolid));
        }
        else
        {
            newShader = ((Shader)(transparentShaderSort));
        }
        pipeUpper.renderer.material.shader = ((Shader)(newShader));
        pipeLower.renderer.material.shader = ((Shader)(newShader));
        bridgeDeck.renderer.material.shader = ((Shader)(newShader));
        pipeBase.renderer.material.shader = ((Shader)(newShader));
        railingLeft.renderer.material.shader = ((Shader)(newShader));
        railingRight.renderer.material.shader = ((Shader)(newShader));
        pipePlatform.renderer.material.shader = ((Shader)(newShader));
        groundPlane.renderer.material.shader = ((Shader)(newShader));
    }

    /// <summary>
    /// A point is scored only for a pipe that was not ignored. The pipe is still passed to
    /// wasTriggered either way.
    /// </summary>
    public virtual void inTriggered()
    {
        if ((!(wasIgnored)))
        {
            coreController.pipePassed();
        }
        wasTriggered();
    }

    /// <summary>
    /// Repeated calls would restart the slide-apart animation, so only the first call acts.
    /// </summary>
    public virtual void ignore()
    {
        if ((wasIgnored))
        {
            return;
        }
        animateOut();
        wasIgnored = (bool)(true);
    }
}
