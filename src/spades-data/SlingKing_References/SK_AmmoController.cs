using System;
using UnityEngine;

// Handles Collision of Ammo with Monsters
public class SK_AmmoController : MonoBehaviour {

    // Collision Func
    private void OnCollisionEnter(Collision col)
    {
        GameObject objImColidingWith  =  col.gameObject;
        
        // Names are compared ignoring case, so ammo matches a monster whose object name equals its
        // own.
        if(string.Compare(objImColidingWith.name, this.gameObject.name, StringComparison.OrdinalIgnoreCase) == 0)
        {
            // Collision with my complimentary Monster (Color Match)
        }
    }
}
