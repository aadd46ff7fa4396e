/// <summary>
/// None is -1, so Guest is 0, Trail 1, Subscribed 2 and Free 3.
/// </summary>
public enum AGAccountStatus{
	None = -1,	
	AGAccountStatusGuest,
	AGAccountStatusTrail,
	AGAccountStatusSubscribed,
	AGAccountStatusFree
}
