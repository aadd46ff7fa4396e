/*
 * Holds resource path prefixes for the bumper car game and two helpers that turn a boxed int,
 * long, float or double into a float or an int.
 */
using UnityEngine;

public class CW_BC_Constants : MonoBehaviour
{
    public static string physicsMatPath = "CW_BumperCar/Physic Materials/";
    public static string prefabsPath = "CW_BumperCar/Prefabs/";
    public static string spritesPath = "CW_BumperCar/Sprites/";
    public static string objectsPath = "CW_BumperCar/Sprites/Objects/";
    public static string soundsPath = "CW_BumperCar/Sound/";
    public static string poleTexturesPath = "CW_BumperCar/Sprites/Pole/";

    /// <summary>
    /// Unboxing must name the exact boxed type, so each type is unboxed as itself and then
    /// converted. Null gives 0, and the final cast throws InvalidCastException for every type that
    /// reaches it.
    /// </summary>
    public static float GetAsFloat(object theObject)
    {
        if (theObject == null)
        {
            return 0.0f;
        }
        else if (theObject.GetType() == typeof(int))
        {
            return (int)theObject;
        }
        else if (theObject.GetType() == typeof(long))
        {
            return (float)((long)theObject);
        }
        else if (theObject.GetType() == typeof(float))
        {
            return (float)theObject;
        }
        else if (theObject.GetType() == typeof(double))
        {
            return (float)((double)theObject);
        }
        else
        {
            return (float)theObject;
        }
    }
    /// <summary>
    /// Follows the same scheme. Float and double are truncated toward zero, so 2.9 gives 2 and -2.9
    /// gives -2. In the default unchecked context, a long outside int range keeps its low 32 bits,
    /// so 4294967297 gives 1.
    /// </summary>
    public static int GetAsInt(object theObject)
    {
        if (theObject == null)
        {
            return 0;
        }
        else if (theObject.GetType() == typeof(int))
        {
            return (int)theObject;
        }
        else if (theObject.GetType() == typeof(long))
        {
            return (int)((long)theObject);
        }
        else if (theObject.GetType() == typeof(float))
        {
            return (int)((float)theObject);
        }
        else if (theObject.GetType() == typeof(double))
        {
            return (int)((double)theObject);
        }
        else
        {
            return (int)theObject;
        }
    }
}
