/*
 * Holds one toy's record, copied from a catalogue Hashtable into public fields for quick reads,
 * and keeps the table itself for handing on to other toys or to saved data.
 */
using UnityEngine;
using System.Collections;

public class JW_PP_ToyController : MonoBehaviour {

    private Hashtable   myData;
    
    //Public Attribs
    public string       ID;
    public string       FileName;
    public string       itemName;
    public bool         isFlipped;
    public string       Price;
    public Vector3      myPosition;

    public void setToyData(Hashtable orgToyData)
    {
        this.FileName       = (string)orgToyData["FileName"];
        this.ID             = (string)orgToyData["ID"];
        this.Price          = (string)orgToyData["Price"];
        this.isFlipped      = (bool)orgToyData["isFlipped"];
        this.itemName       = (string)orgToyData["itemName"];
        // Records the local position at the time the data is assigned; later moves do not update
        // it.
        myPosition          = this.transform.localPosition;
        
        // Keeps a reference to the caller's table rather than a copy, so getCurrentToyData returns
        // that same instance.
        this.myData         = orgToyData;
    }
    
    public Hashtable getCurrentToyData()
    {
        return myData;
    }
}
