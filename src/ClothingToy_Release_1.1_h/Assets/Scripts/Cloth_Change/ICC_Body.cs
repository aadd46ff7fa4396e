/*
 * Builds the lower-body dressing area. On Start it creates a shirt scroll layer and a lower scroll
 * layer as children at fixed local offsets, then subscribes to their will-end and did-end scroll
 * events. When a scroll is about to settle with a direction, both layers' colliders are switched
 * off so no second swipe can start, and a change sound plays unless the landing cloth carries
 * NONE_TAG. When the scroll has settled, the direction saved by the will-end handler decides
 * whether parentLayer is asked if the character is complete. The colliders come back on unless it
 * is.
 */
using UnityEngine;

public class ICC_Body : MonoBehaviour {
	
	public ICC_Icky parentLayer;
	
	public ICC_Sprite sprite_body;
	
	public ICC_Sprite sprite_shadow;
	
	public ICC_ScrollLayer scrollLayerShirts;
	
	public ICC_ScrollLayer scrollLayerLowers;
	
	/// <summary>
	/// Written by the will-end handler and read by the did-end handler, so it carries the latest
	/// scroll's direction between the two events. A None value skips both the collider lock and the
	/// completion check.
	/// </summary>
	ICC_ScrollLayer.ICCScrollDirection scrollDirection = ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionNone;
	
	private void RegisterForScrollEventsForScrollLayer(ICC_ScrollLayer layer)
	{
		layer.OnICCScrollWillEnd += new ICC_ScrollLayer.ICCScrollWillEndEventHandler(ICCScrollLayer_OnICCScrollWillEnd);
		layer.OnICCScrollDidEnd += new ICC_ScrollLayer.ICCScrollDidEndEventHandler(ICCScrollLayer_OnICCScrollDidEnd);
	}
	
	private void UnRegisterScrollEventsForScrollLayer(ICC_ScrollLayer layer)
	{
		// Removing with a fresh delegate instance works because delegates compare equal by target
		// and method.
		layer.OnICCScrollWillEnd -= new ICC_ScrollLayer.ICCScrollWillEndEventHandler(ICCScrollLayer_OnICCScrollWillEnd);
		layer.OnICCScrollDidEnd -= new ICC_ScrollLayer.ICCScrollDidEndEventHandler(ICCScrollLayer_OnICCScrollDidEnd);
	}
	
	private void SetupScrollLayers()
	{
		scrollLayerShirts = ICC_CommonUtility.CreateICCScrollLayerForClothWithType(	ICC_Cloth.ICCClothType.kICCClothTypeShirt );
		scrollLayerShirts.transform.parent = gameObject.transform;
		// Shirts sit at Y -292 and lowers at Y -392, on Z -20 and -10.
		// ResetZPositionForAllScrollLayers restores the same Y values, so the two places must stay
		// in step.
		scrollLayerShirts.transform.localPosition = new Vector3 (0, -292, -20);
		
		scrollLayerLowers = ICC_CommonUtility.CreateICCScrollLayerForClothWithType(	ICC_Cloth.ICCClothType.kICCClothTypeLower );
		scrollLayerLowers.transform.parent = gameObject.transform;
		scrollLayerLowers.transform.localPosition = new Vector3 (0, -392, -10);

		// Subscription happens only here, from Start, which Unity runs once per object.
		RegisterScrollEventsForAllScrollLayer ();
	}
	
	void Start () {
		SetupScrollLayers();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// After a disable and re-enable, the handlers stay detached until
	/// RegisterScrollEventsForAllScrollLayer is called again.
	/// </summary>
	void OnDisable ()
	{
		UnRegisterScrollEventsForScrollLayer ( scrollLayerShirts );
		UnRegisterScrollEventsForScrollLayer ( scrollLayerLowers );
	}
	
	public void RegisterScrollEventsForAllScrollLayer()
	{
		RegisterForScrollEventsForScrollLayer( scrollLayerShirts );
		RegisterForScrollEventsForScrollLayer( scrollLayerLowers );
	}
	
	void ICCScrollLayer_OnICCScrollTap(ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage)
	{
		Debug.Log( "Tap occur On Page: " + onPage.pageNo + "-- Location:" + OnLocation );
	}
	
	void ICCScrollLayer_OnICCScrollWillEnd( ICC_ScrollLayer scrollLayer, ICC_Page onPage,
			ICC_ScrollLayer.ICCScrollDirection direction ) {
		scrollDirection = direction;
		ICC_Cloth cloth = onPage.GetCurrentCloth();

		// Locks both layers until the did-end handler decides whether to re-enable them.
		if ( scrollDirection != ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionNone )
		{
			DisableAllBodyScrollers ();
		}
		
		if ( scrollLayer == scrollLayerLowers )
		{

		}
		else if ( scrollLayer == scrollLayerShirts )
		{

		}
		
		// The sound plays even when the direction is None, as long as the landing cloth is not
		// empty.
		if ( cloth.clothTag != ICC_Config.ClothNameTag.NONE_TAG )
		{
			ICC_SoundManager.SharedInstance.PlayClothChangeSound();
		}
	}
	
	void ICCScrollLayer_OnICCScrollDidEnd( ICC_ScrollLayer scrollLayer, Vector2 OnLocation, ICC_Page onPage ) {		
		if ( scrollLayer == scrollLayerLowers )
		{

		}
		else if ( scrollLayer == scrollLayerShirts )
		{
		}
		
		bool isCharacterCompleted = false;
		// A settle with no direction skips the completion check and the random animation, and only
		// turns the colliders back on.
		if ( scrollDirection != ICC_ScrollLayer.ICCScrollDirection.kICCScrollDirectionNone )
		{
			if (parentLayer.CheckIfCharacterIsCompleted() == true)
			{
				isCharacterCompleted = true;
				Debug.Log("Run Character Complete Animation");
			}
			else
			{
				parentLayer.RunRandomAnimationForLower();
			}
		}
		
		// When the character is complete the colliders stay off here; turning them back on is left
		// to callers of EnableAllBodyScrollers.
		if ( isCharacterCompleted == false )
		{
			EnableAllBodyScrollers();
		}
	}
	
	public void ResetZPositionForAllScrollLayers()
	{
		// Passes the same Y offsets used in SetupScrollLayers to RU_Helper.UpdateY, then jumps
		// each layer to the page it already shows.
		RU_Helper.UpdateY(scrollLayerShirts.gameObject, -292.0f);
		RU_Helper.UpdateY(scrollLayerLowers.gameObject, -392.0f);
		scrollLayerShirts.JumpToPage( scrollLayerShirts.currentPageNo );
		scrollLayerLowers.JumpToPage( scrollLayerLowers.currentPageNo );
	}
	
	public void DisableAllBodyScrollers()
	{
		scrollLayerLowers.collider.enabled = false;
		scrollLayerShirts.collider.enabled = false;
	}
	
	public void EnableAllBodyScrollers()
	{
		scrollLayerLowers.collider.enabled = true;
		scrollLayerShirts.collider.enabled = true;
	}
	
	public bool IsSliding()
	{
		// True while either layer is still moving.
		if ( scrollLayerLowers.IsSliding() == true || scrollLayerShirts.IsSliding() == true )
		{
			return true;
		}
		
		return false;
	}

	public void ResetBody() {
		// Both layers go to page 1, whatever they showed before.
		scrollLayerLowers.JumpToPage(1);
		scrollLayerShirts.JumpToPage(1);
	}

	public void HideBody(bool hide) {
		
		sprite_body.gameObject.SetActive(hide);
		sprite_shadow.gameObject.SetActive(hide);
	}
}
