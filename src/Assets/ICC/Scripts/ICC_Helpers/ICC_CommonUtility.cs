/*
 * Static helpers for screen-to-world conversion, object picking, and building scroll layers of
 * clothes, accessories and stages. The three layer builders take data from
 * ICC_DataParser.SharedInstance or from a passed list, wrap the items in ICC_Page objects, and
 * pass the pages to ICC_ScrollLayer.CreateScrollLayer. They then adjust page-change settings on
 * the resulting layer. Position and size fields are "x,y,z" strings parsed by
 * ICC_Helper.GetVector3FromString. The last two methods search the parser's character completion
 * infos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ICC_CommonUtility
{
    /// <summary>
    /// Projects a screen point onto the world plane z = 0 through Camera.main, which must exist.
    /// </summary>
    static public Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        Ray ray = cam.ScreenPointToRay(screenPos);
        
        // Solves origin.z + t·direction.z = 0, so origin z -10 with direction z 1 gives t = 10. A
        // ray parallel to the plane (direction.z of 0) gives an infinite or NaN t.
        float t = -ray.origin.z / ray.direction.z;

        return ray.GetPoint(t);
    }

    /// <summary>
    /// Returns the GameObject of the nearest 3D collider under the screen point, or null; 2D
    /// colliders and objects without colliders are not hit.
    /// </summary>
    static public GameObject PickObject(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        Ray ray = cam.ScreenPointToRay(screenPos);

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
           return hit.collider.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Builds one single-item page per cloth of the given type, plus a leading empty "None" cloth,
    /// so 3 shirt entries give 4 pages. A type not handled in the switch yields only the None page.
    /// </summary>
    static public ICC_ScrollLayer CreateICCScrollLayerForClothWithType(ICC_Cloth.ICCClothType type)
    {
        ArrayList allClothsDataForType = ICC_DataParser.SharedInstance.getClothsDataForType(type);
        List<ICC_Page> clothPages = new List<ICC_Page>();
        Hashtable clothDict = null;

        // Set only when a cloth of a handled type is created; with no entries the layer gets an
        // empty name and spacing 0.
        string layerName = System.String.Empty;
        int spacing = 0;

        // Runs Count + 1 times: index 0 is the None item, and index i reads entry i - 1.
        for (int i = 0; i < allClothsDataForType.Count + 1; i++)
        {
            ICC_Cloth cloth = null;

            if (i == 0)
            {
                //None
                cloth = ICC_Cloth.CreateCloth(System.String.Empty);
                // clothDict is still null on this pass, so the data overrides below are skipped
                // and the tag stays 0.
                cloth.clothTag = 0;
            }
            else
            {
                switch (type)
                {
                    case ICC_Cloth.ICCClothType.kICCClothTypeShirt:
                        {
                            clothDict = (Hashtable)allClothsDataForType[i - 1];
                            string name = (string)clothDict["name"];

                            cloth = ICC_Shirt.CreateCloth("icc_" + name + ".png");

                            if (cloth != null)
                            {
                                layerName = "Shirts";
                                spacing = 130;
                            }
                        }
                        break;
                    case ICC_Cloth.ICCClothType.kICCClothTypeLower:
                        {
                            clothDict = (Hashtable)allClothsDataForType[i - 1];
                            string name = (string)clothDict["name"];
                            cloth = ICC_Lower.CreateCloth("icc_" + name + ".png");

                            if (cloth != null)
                            {
                                layerName = "Lowers";
                                spacing = 80;
                            }
                        }
                        break;
                    case ICC_Cloth.ICCClothType.kICCClothTypeHair:
                        {
                            clothDict = (Hashtable)allClothsDataForType[i - 1];
                            string name = (string)clothDict["name"];
                            cloth = ICC_Hair.CreateCloth("icc_" + name + ".png");

                            if (cloth != null)
                            {
                                layerName = "Hairs";
                                spacing = 120;
                            }
                        }
                        break;
                    case ICC_Cloth.ICCClothType.kICCClothTypeHat:
                        {
                            clothDict = (Hashtable)allClothsDataForType[i - 1];
                            string name = (string)clothDict["name"];
                            cloth = ICC_Hat.CreateCloth("icc_" + name + ".png");

                            if (cloth != null)
                            {
                                layerName = "Hats";
                                spacing = 160;
                            }
                        }
                        break;
                    case ICC_Cloth.ICCClothType.kICCClothTypeGlasses:
                        {
                            clothDict = (Hashtable)allClothsDataForType[i - 1];
                            string name = (string)clothDict["name"];
                            cloth = ICC_Glasses.CreateCloth("icc_" + name + ".png");

                            if (cloth != null)
                            {
                                layerName = "Glasses";
                                spacing = 120;
                            }
                        }
                        break;
                }
            }

            if (cloth != null)
            {
                // From index 1 on, clothDict holds the current entry, whose position, tag and
                // display_name replace the cloth's defaults. The tag must be a boxed int, since
                // any other boxed type makes the cast throw InvalidCastException.
                if (clothDict != null)
                {
                    cloth.transform.position = ICC_Helper.GetVector3FromString((string)clothDict["position"]);
                    cloth.clothTag = (int)clothDict["tag"];
                    cloth.displayName = (string)clothDict["display_name"];
                }

                ICC_Page page = ICC_Page.CreatePageWithItems(new ArrayList { cloth.gameObject });
                clothPages.Add(page);
            }
        }

        if (clothPages.Count > 0)
        {
            //Create scrolllayer for clothes
            Vector3 createPos = new Vector3(0, 0, -10);
            // The spacing chosen per type (130 shirts, 80 lowers, 120 hair, 160 hats, 120 glasses)
            // is passed along with the fixed 800 and a start position at z -10.
            ICC_ScrollLayer layer = ICC_ScrollLayer.CreateScrollLayer(layerName, clothPages.ToArray(), 800, spacing, createPos, ICC_ScrollLayer.ICCScrollType.kICCScrollTypeInfiniteHorizontal);
            
            layer.pageChangeSpeed = 0.05f;

            return layer;
        }

        return null;
    }

    /// <summary>
    /// Removes items from the passed list while paging them, so the caller's list is empty
    /// afterwards. Every item must be an ICC_Cloth, and a null list throws at Count.
    /// </summary>
    public static ICC_ScrollLayer CreateScrollLayerForAccessories(ArrayList accessories)
    {
        ArrayList allAccessories = accessories;

        int numberOfHorizontalItems = 3;
        int numberOfVerticalItems = 2;

        int pageNumber = 0;
        List<ICC_Page> pagesArray = new List<ICC_Page>();

        while (allAccessories.Count > 0)
        {
            ArrayList accessoriesInPage = new ArrayList();
            // Fills up to 3 × 2 = 6 slots per page, so 14 accessories give pages of 6, 6 and 2.
            for (int i = 0; i < numberOfHorizontalItems * numberOfVerticalItems; i++)
            {
                if (allAccessories.Count > 0)
                {
                    ICC_Cloth cloth = (ICC_Cloth)allAccessories[0];
                    allAccessories.RemoveAt(0);

                    ICC_PageInfo pageInfo = new ICC_PageInfo();
                    pageInfo.shelfRow = 0;
                    // pageNo counts from 1, and index is the 0–5 slot inside the page; shelfRow is
                    // always 0 here.
                    pageInfo.pageNo = pageNumber + 1;
                    pageInfo.index = i;

                    cloth.pageInfo = pageInfo;
                    pageInfo = null;

                    accessoriesInPage.Add(cloth.gameObject);
                }
            }

            ICC_Page page = ICC_Page.CreatePageWithItems(accessoriesInPage);
            page.width = 360;
            page.height = 820;

            // Passes the 3 horizontal and 2 vertical item counts for the grid layout, after the
            // page size has been set.
            page.ArrangeItemsInRowsAndCols(numberOfHorizontalItems, numberOfVerticalItems);

            accessoriesInPage = null;
            pagesArray.Add(page);

            page = null;

            pageNumber++;
        }

        // An empty input list builds no pages, and an empty page array is passed on.
        ICC_ScrollLayer layer = ICC_ScrollLayer.CreateScrollLayer("Accessories", pagesArray.ToArray(), 800, 820, Vector3.zero, ICC_ScrollLayer.ICCScrollType.kICCScrollTypeInfiniteHorizontal, 400);
        layer.minimumTouchLengthToSlide = 0f;
        layer.pageChangeSpeed = 0.1f;

        return layer;
    }

    /// <summary>
    /// Builds one page per background entry, each holding a single ICC_Stage made from a stage
    /// sprite and an optional backdrop sprite parented under it.
    /// </summary>
    public static ICC_ScrollLayer CreateScrollLayerForStages()
    {
        ArrayList allStagesDataForType = ICC_DataParser.SharedInstance.GetDataForBackground();

        List<ICC_Page> stagesPages = new List<ICC_Page>();

        Hashtable stageDict = null;

        for (int i = 0; i < allStagesDataForType.Count; i++)
        {
            ArrayList stages = new ArrayList();

            ICC_Stage stage = ICC_Stage.CreateEmptyStage();

            //Stage
            {
                stageDict = (Hashtable)allStagesDataForType[i];
                string name = (string)stageDict["stage_name"];

                GameObject stageSpGameObject = null;

                // Both the texture name and the resource path come from stage_name, so "beach"
                // gives "icc_beach" and "ICC/Sprites/icc_beach".
                stage.sprite_stage = Cocos2DExtensions.CreateSpriteWithTextureName(stageSpGameObject, "icc_" + name, "ICC/Sprites/icc_" + name);
                Cocos2DExtensions.SetShader(stage.sprite_stage, "Unlit/Transparent");

                if (stage.sprite_stage != null)
                {
                    stage.stageTag = (int)stageDict["tag"];

                    stage.sprite_stage.transform.parent = stage.transform;

                    string stagePosition = (string)stageDict["stage_position"];
                    // Hashtable returns null for a missing key, so stage_position, stage_size and
                    // the backdrop keys are optional; tag is not, because unboxing null throws.
                    if (stagePosition != null)
                    {
                        Vector3 pos = ICC_Helper.GetVector3FromString(stagePosition);

                        stage.sprite_stage.transform.position = pos;
                        stage.position_stage = pos;
                    }
                    string stageSize = (string)stageDict["stage_size"];
                    if (stageSize != null)
                    {
                        Vector3 cachedSize = ICC_Helper.GetVector3FromString(stageSize);
                        // Sizes are halved before use, so "200,100,0" gives
                        // ChangeVerticesSizeTo(100, 50).
                        stage.sprite_stage.ChangeVerticesSizeTo((cachedSize.x / 2), (cachedSize.y / 2));
                    }
                }
            }

            //Stage BG
            string stageBGName = (string)stageDict["stage_bg_name"];
            // The backdrop is read from the same entry and is built even when the stage sprite
            // above was not created.
            if (stageBGName != null)
            {
                GameObject stagebgSpGameObject = null;

                stage.sprite_stage_bg = Cocos2DExtensions.CreateSpriteWithTextureName(stagebgSpGameObject, "icc_" + stageBGName, "ICC/Sprites/icc_" + stageBGName);
                Cocos2DExtensions.SetShader(stage.sprite_stage_bg, "Unlit/Transparent");

                stage.sprite_stage_bg.transform.parent = stage.transform;

                string stageBGPosition = (string)stageDict["stage_bg_position"];
                if (stageBGPosition != null)
                {
                    Vector3 pos = ICC_Helper.GetVector3FromString(stageBGPosition);
                    stage.sprite_stage_bg.transform.position = pos;
                    stage.position_stage_bg = pos;
                }
                string stageBGSize = (string)stageDict["stage_bg_size"];
                if (stageBGSize != null)
                {
                    Vector3 cachedSize = ICC_Helper.GetVector3FromString(stageBGSize);
                    stage.sprite_stage_bg.ChangeVerticesSizeTo((cachedSize.x / 2), (cachedSize.y / 2));
                }
            }

            stages.Add(stage.gameObject);

            ICC_Page page = ICC_Page.CreatePageWithItems(stages);
            stagesPages.Add(page);

            stages = null;
            page = null;
        }

        // Each page holds one stage. The layer is created at the origin with 800 and 120, and then
        // its touch thresholds and page-change speed are set.
        ICC_ScrollLayer stagesScrollLayer = ICC_ScrollLayer.CreateScrollLayer("BGScrollLayer", stagesPages.ToArray(), 800, 120, Vector3.zero, ICC_ScrollLayer.ICCScrollType.kICCScrollTypeInfiniteHorizontal);
        stagesScrollLayer.minimumTouchLengthToSlide = 0f;
        stagesScrollLayer.minimumTouchLengthToChangePage = 5;
        stagesScrollLayer.pageChangeSpeed = 0.05f;

        return stagesScrollLayer;
    }

    /// <summary>
    /// Scans the list in order and returns the first completion info that
    /// IsCharaterEqualToCharacter reports as equal to info, or null if none does.
    /// </summary>
    static public ICC_Character_Comp_Info GetMatchingCharacterCompletionInfo(ICC_Character_Comp_Info info)
    {
        ICC_Character_Comp_Info matchedCompletionInfo = null;

        ArrayList completionInfos = ICC_DataParser.SharedInstance.GetCharactersCompletionInfo();
        foreach (ICC_Character_Comp_Info comparingInfo in completionInfos)
        {
            if (comparingInfo.IsCharaterEqualToCharacter(info))
            {
                matchedCompletionInfo = comparingInfo;
                break;
            }
        }

        return matchedCompletionInfo;
    }

    /// <summary>
    /// Collects, in parser order, every completion info whose IsReferenceMatchedWithCharacter
    /// accepts completionInfo; the result is a new list, empty when nothing matches.
    /// </summary>
    static public ArrayList GetReferenceCharactersForCompletionInfo(ICC_Character_Comp_Info completionInfo)
    {
        ArrayList characterInfos = new ArrayList();

        ArrayList completionInfosData = ICC_DataParser.SharedInstance.GetCharactersCompletionInfo();
        foreach (ICC_Character_Comp_Info compInfo in completionInfosData)
        {
            if (compInfo.IsReferenceMatchedWithCharacter(completionInfo))
            {
                characterInfos.Add(compInfo);
            }
        }

        return characterInfos;
    }
}
