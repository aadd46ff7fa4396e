/*
 * Base component for wardrobe items, holding their type, tag, page placement and drag state.
 * Dragging fades the sprite out and back over half a second, and isDragged guards both calls so a
 * repeated call starts no new fade.
 */
using UnityEngine;

public class ICC_Cloth : MonoBehaviour
{
    public ICCClothType clothType;
    public int clothTag = -1;
    public string displayName;
    public Vector3 shelfScale = Vector3.zero;
    public string unlockCharacterDisplayName;
    public bool isDragged;
    public bool isDragging;
    public ICC_PageInfo pageInfo;

    public Vector3 finalPosition;
    public string fileName;
    public int zPos;

    public bool isLocked;

    /// <summary>
    /// Subclasses hide this factory with new rather than overriding it, so the static type named at
    /// the call decides which factory runs.
    /// </summary>
    public static ICC_Cloth CreateCloth(string name = "")
    {
        return new GameObject(name).AddComponent<ICC_Cloth>();
    }

    public void BeginDragging()
    {
        if (!this.isDragged)
        {
            this.isDragged = true;
            iTween.FadeTo(base.gameObject, 0f, 0.5f);
        }
    }

    public void EndDragging()
    {
        if (this.isDragged)
        {
            this.isDragged = false;
            iTween.FadeTo(base.gameObject, 1f, 0.5f);
        }
    }

    public void RemoveFromParent()
    {
        Destroy(base.gameObject);
    }

    /// <summary>
    /// Subclasses declare their own PlayClothSound without override, so a call through an ICC_Cloth
    /// reference runs this empty one.
    /// </summary>
    public void PlayClothSound()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public enum ICCClothType
    {
        kICCClothTypeNone,
        kICCClothTypeShirt,
        kICCClothTypeLower,
        kICCClothTypeHat,
        kICCClothTypeHair,
        kICCClothTypeGlasses,
        kICCClothTypeAccessory
    }
}
