/*
 * Copies references assigned in the inspector into statics during `Awake`, so the static methods
 * can reach textures and geometry without an instance; `Awake` must run before any of them.
 * `isPremium` is loaded from PlayerPrefs. `setTextures` picks the item button texture from that
 * flag and then sets the bird's look from `storeController.birdColor`. A purchase sets and
 * persists the flag, saves bird colour 1, and refreshes the textures.
 */
using UnityEngine;

[System.Serializable]
public class premiumController : MonoBehaviour
{
    [System.NonSerialized]
    public static Texture2D birdTextureNormal;

    public Texture2D _birdTextureNormal;

    [System.NonSerialized]
    public static Texture2D birdTexturePremium;

    public Texture2D _birdTexturePremium;

    [System.NonSerialized]
    public static Texture2D wingsTextureNormal;

    public Texture2D _wingsTextureNormal;

    [System.NonSerialized]
    public static Texture2D wingsTexturePremium;

    public Texture2D _wingsTexturePremium;

    [System.NonSerialized]
    public static GameObject birdBodyGeom;

    public GameObject _birdBodyGeom;

    [System.NonSerialized]
    public static GameObject birdWingsGeomA;

    public GameObject _birdWingsGeomA;

    [System.NonSerialized]
    public static GameObject birdWingsGeomB;

    public GameObject _birdWingsGeomB;

    [System.NonSerialized]
    public static Texture itemButtonTextureA;

    public Texture _itemButtonTextureA;

    [System.NonSerialized]
    public static Texture itemButtonTextureB;

    public Texture _itemButtonTextureB;

    /// <summary>
    /// 1 means premium; every other value is handled as not premium.
    /// </summary>
    [System.NonSerialized]
    public static int isPremium;

    [System.NonSerialized]
    public static GameObject itemButton;

    public GameObject _itemButton;

    public virtual void Awake()
    {
        birdTextureNormal = _birdTextureNormal;
        birdTexturePremium = _birdTexturePremium;
        wingsTextureNormal = _wingsTextureNormal;
        wingsTexturePremium = _wingsTexturePremium;
        birdBodyGeom = _birdBodyGeom;
        birdWingsGeomA = _birdWingsGeomA;
        birdWingsGeomB = _birdWingsGeomB;
        itemButton = _itemButton;
        itemButtonTextureA = _itemButtonTextureA;
        itemButtonTextureB = _itemButtonTextureB;
        // PlayerPrefs.GetInt returns 0 when the key has never been saved, so a fresh install
        // starts non-premium.
        isPremium = PlayerPrefs.GetInt("isPremium");
    }

    public static void setTextures()
    {
        if (isPremium == 1)
        {
            itemButton.renderer.material.mainTexture = itemButtonTextureB;
        }
        else
        {
            itemButton.renderer.material.mainTexture = itemButtonTextureA;
        }
        setBirdColor();
    }

    public static void wasSuccessfullyPurchased()
    {
        isPremium = 1;
        PlayerPrefs.SetInt("isPremium", 1);
        // `setBirdColor` reads `storeController.birdColor`, not `isPremium`, so the colour is
        // saved here before the refresh.
        storeController.saveBirdColor(1);
        setTextures();
    }

    /// <summary>
    /// Takes the same path as a completed purchase, including persisting the flag.
    /// </summary>
    public static void forceAndroidPremium()
    {
        print("Forcing android into premium mode");
        wasSuccessfullyPurchased();
    }

    public static void setBirdColor()
    {
        int activeColor = storeController.birdColor;
        // 0 selects the normal textures; any non-zero colour value selects the premium ones.
        if (activeColor == 0)
        {
            birdBodyGeom.renderer.material.mainTexture = birdTextureNormal;
            birdWingsGeomA.renderer.material.mainTexture = wingsTextureNormal;
            birdWingsGeomB.renderer.material.mainTexture = wingsTextureNormal;
        }
        else
        {
            birdBodyGeom.renderer.material.mainTexture = birdTexturePremium;
            birdWingsGeomA.renderer.material.mainTexture = wingsTexturePremium;
            birdWingsGeomB.renderer.material.mainTexture = wingsTexturePremium;
        }
    }
}
