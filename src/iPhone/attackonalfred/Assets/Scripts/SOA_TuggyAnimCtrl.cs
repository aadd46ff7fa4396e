/*
 * Starts the hole and eye animations by enabling their Animator components, which must already
 * exist.
 */
using UnityEngine;

public class SOA_TuggyAnimCtrl : MonoBehaviour
{
    public GameObject tuggyHole;
    public GameObject tuggyEye;

    public void playTuggyHoleAnim()
    {
        tuggyHole.GetComponent<Animator>().enabled = true;
        tuggyEye.GetComponent<Animator>().enabled = true;
        
    }
}
