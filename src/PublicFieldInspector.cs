/*
 * Scans every MonoBehaviour returned by Resources.FindObjectsOfTypeAll, including inactive objects
 * and assets, for public fields left null. It logs each one and returns false if any was found.
 * Fields carrying AllowedAsNullInInspector are skipped.
 */
using System;
using System.Reflection;
using UnityEngine;

public class PublicFieldInspector : MonoBehaviour {

    public static bool InspectPublicFieldsForNulls()
    {
        MonoBehaviour[] monoBehaviors = (MonoBehaviour []) Resources.FindObjectsOfTypeAll(typeof(MonoBehaviour));
        bool foundNull = false;
        for (int i = 0; i < monoBehaviors.Length; i++)
        {
            MonoBehaviour monoBehavior = monoBehaviors[i];
            // GetFields with no binding flags returns public fields only, both instance and
            // static. Value-type fields box to non-null objects, so they are never reported.
            FieldInfo[] fields = monoBehavior.GetType().GetFields();
            for (int j = 0; j < fields.Length; j++)
            {
                FieldInfo field = fields[j];
                Attribute attribute = Attribute.GetCustomAttribute(field, typeof(AllowedAsNullInInspector));
                if (attribute != null)
                {
                    continue;
                }

                object obj = field.GetValue(monoBehavior);
                if (obj == null)
                {
                    // Each null is logged with the component as context, and scanning continues,
                    // so one call reports all of them. For example, an unset public Camera field
                    // reads like [UnityEngine.Camera]Player.cam == null.
                    Debug.LogError("[" + field.FieldType + "]" + monoBehavior.name + "." + field.Name + " == null", monoBehavior);
                    foundNull = true;
                }
                else
                {
                    // A destroyed object, component or asset is not a C# null but compares equal to
                    // null through the overloaded operator, so it needs this second check; fields that
                    // are not engine objects cause an InvalidCastException, which is ignored.
                    try
                    {
                        UnityEngine.Object unityObjectObj = (UnityEngine.Object)obj;
                        if (unityObjectObj == null)
                        {
                            Debug.LogError("[" + field.FieldType + "]" + monoBehavior.name + "." + field.Name + " == null", monoBehavior);
                            foundNull = true;
                        }
                    }
                    catch (InvalidCastException) { }
                }
            }
        }

        return !foundNull;
    }
}

/// <summary>
/// Put on a field to exempt it from the null scan; the attribute is allowed only on fields.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AllowedAsNullInInspector : Attribute
{

}
