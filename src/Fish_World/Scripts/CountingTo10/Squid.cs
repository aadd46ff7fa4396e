using UnityEngine;

// A numbered squid of Counting up to 10: it is dragged, tapped and seated as a cuttlefish is.
public class Squid : CuttleFish 
{
}
