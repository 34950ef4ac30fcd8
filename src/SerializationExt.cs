/*
 * Turns an object's serializable fields into nested dictionaries, lists and plain values for
 * MiniJSON, turns them back, and keeps such objects in PlayerPrefs as JSON text. ToDictionary and
 * ToJson walk the object graph one level deeper per nested object or list item. Fill and FromJson
 * walk the parsed JSON the same way, filling existing field values in place and creating objects
 * only where a field is null. SaveLocal and LoadLocal must be given the same key for a save to be
 * read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using ObreDor.MiniJSON;
using UnityEngine;

/// <summary>
/// Reflection over serialized fields (public or [SerializeField], as Unity serializes them) to and from
/// MiniJSON values. Enums are kept as ints; obscured values as the number they hold.
/// </summary>
public static class SerializationExt
{
    /// <summary>
    /// Private fields are included so that [SerializeField] ones can be found; SerializedFields
    /// does the filtering.
    /// </summary>
    const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Saving writes null for any value deeper than this, and Fill stops filling objects past it,
    /// so an object nested 11 levels down keeps its current fields after a load.
    /// </summary>
    const int MaxDepth = 10;

    /// <summary>
    /// Takes every instance field, whatever its attributes, whose declared type is assignable to T,
    /// with null values included; private fields of base classes are not returned by GetFields, and
    /// ToList reads the values once, when called.
    /// </summary>
    public static IEnumerable<T> GetAllFields<T>(object o)
    {
        return o.GetType().GetFields(AllInstance)
            .Where(f => typeof(T).IsAssignableFrom(f.FieldType))
            .Select(f => (T)f.GetValue(o)).ToList();
    }

    /// <summary>
    /// Also brings back the changed flag that DataModel.SavePartial keeps beside the saves.
    /// False when nothing is saved under the key.
    /// </summary>
    public static bool LoadLocal(object o, string key)
    {
        // Without the key nothing is touched, not even the changed flag.
        if (!PlayerPrefs.HasKey(key))
        {
            return false;
        }
        // Text that is not a JSON object makes the 'as' cast give null, and Fill then leaves o
        // unchanged, yet true is still returned.
        Fill(o, Json.Deserialize(PlayerPrefs.GetString(key)) as Dictionary<string, object>);
        // The flag is read from its own ObscuredPrefs key, not from the saved JSON, and is false
        // when never set.
        DataModel.dataModelChanged = ObscuredPrefs.GetBool("pushToServer", false);
        return true;
    }

    public static void SaveLocal(object o, string key)
    {
        // Overwrites the whole saved value; PlayerPrefs.Save writes it to disk now rather than
        // when the application quits.
        PlayerPrefs.SetString(key, Json.Serialize(ToDictionary(o)));
        PlayerPrefs.Save();
    }

    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        // Climbs from the runtime type through its bases, stopping at object or at the first type
        // whose namespace starts with UnityEngine, so MonoBehaviour's own fields never appear; a
        // type with no namespace counts as "".
        for (var t = type; t != null && t != typeof(object) && !(t.Namespace ?? "").StartsWith("UnityEngine"); t = t.BaseType)
        {
            // DeclaredOnly lists each level's own fields, private ones included, so every field
            // comes up exactly once.
            foreach (var f in t.GetFields(AllInstance | BindingFlags.DeclaredOnly))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized
                    && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                {
                    yield return f;
                }
            }
        }
    }

    /// <summary>
    /// depth is o's nesting level: a root object at 0 has its fields converted at 1, and items of a
    /// list in one of them at 2.
    /// </summary>
    public static Dictionary<string, object> ToDictionary(object o, int depth = 0)
    {
        var d = new Dictionary<string, object>();
        foreach (var f in SerializedFields(o.GetType()))
        {
            d[f.Name] = ToJson(f.GetValue(o), depth + 1);
        }
        return d;
    }

    static object ToJson(object v, int depth)
    {
        // A Unity object met as a list item or inside a nested value is written as null, just like
        // one past MaxDepth.
        if (v == null || depth > MaxDepth || v is UnityEngine.Object)
        {
            return null;
        }
        var t = v.GetType();
        if (t.IsPrimitive || v is string)
        {
            return v;
        }
        if (t.IsEnum)
        {
            // Every enum becomes a long, whatever its underlying type: a member with value 2 is
            // written as 2L.
            return Convert.ToInt64(v);
        }
        // A type with an implicit conversion to a primitive or a string is written as that plain
        // value: an ObscuredInt holding 5 becomes 5.
        var plain = Implicit(t, true);
        if (plain != null)
        {
            return plain.Invoke(null, new[] { v });
        }
        // Arrays and lists become List<object>, each item one level deeper.
        if (v is IList)
        {
            return ((IList)v).Cast<object>().Select(item => ToJson(item, depth + 1)).ToList();
        }
        // Anything else becomes a dictionary of its own fields; ToDictionary adds the extra level
        // for those fields, so depth is passed on unchanged.
        return ToDictionary(v, depth);
    }

    /// <summary>
    /// Fields missing from the dictionary, or null in it, keep their values.
    /// </summary>
    public static void Fill(object o, Dictionary<string, object> d, int depth = 0)
    {
        // Dictionary keys that match no field are ignored.
        if (o == null || d == null || depth > MaxDepth)
        {
            return;
        }
        foreach (var f in SerializedFields(o.GetType()))
        {
            object v;
            if (d.TryGetValue(f.Name, out v))
            {
                // The result is written back even when it is the same nested object, and nested
                // structs rely on this: old arrives boxed, Fill changes the box, and SetValue
                // copies the box into the field.
                f.SetValue(o, FromJson(v, f.FieldType, f.GetValue(o), depth + 1));
            }
        }
    }

    /// <summary>
    /// t is the field's or item's declared type; old is its current value, or null for list items
    /// and wrapped values, and it is returned whenever v cannot be used.
    /// </summary>
    static object FromJson(object v, Type t, object old, int depth)
    {
        if (v == null)
        {
            return old;
        }
        if (t == typeof(string))
        {
            // Any JSON value read into a string field becomes its text: 12L becomes "12".
            return v.ToString();
        }
        if (t.IsEnum)
        {
            // A saved number gives that enum value even if no member is defined for it; a name the
            // enum lacks makes Enum.Parse throw.
            return v is string ? Enum.Parse(t, (string)v) : Enum.ToObject(t, Convert.ToInt64(v));
        }
        if (t.IsPrimitive)
        {
            // Numbers are converted to the field's own type: 2.5 read into an int becomes 2,
            // because Convert rounds half to even, and 300 read into a byte throws
            // OverflowException.
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
        var wrap = Implicit(t, false);
        if (wrap != null)
        {
            // The JSON value is first read as the operator's plain parameter type, an int for
            // ObscuredInt, then wrapped; the depth does not change.
            return wrap.Invoke(null, new[] { FromJson(v, wrap.GetParameters()[0].ParameterType, null, depth) });
        }
        var list = v as List<object>;
        // Arrays and generic lists are rebuilt from scratch, with the first generic argument as
        // the item type; a JSON value that is not a list keeps the old collection.
        if (t.IsArray || (t.IsGenericType && typeof(IList).IsAssignableFrom(t)))
        {
            if (list == null)
            {
                return old;
            }
            var itemType = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            var items = list.Select(item => FromJson(item, itemType, null, depth + 1)).ToList();
            if (t.IsArray)
            {
                var array = Array.CreateInstance(itemType, items.Count);
                for (var i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            // Activator needs a public parameterless constructor on the list type.
            var result = (IList)Activator.CreateInstance(t);
            foreach (var item in items)
            {
                result.Add(item);
            }
            return result;
        }
        var d = v as Dictionary<string, object>;
        // Only a JSON object can fill a concrete class or struct; anything else keeps the old
        // value.
        if (d == null || t.IsAbstract || t.IsInterface)
        {
            return old;
        }
        // A null field gets a new instance, and true allows a non-public parameterless constructor
        // to be used.
        var o = old ?? Activator.CreateInstance(t, true);
        Fill(o, d, depth);
        return o;
    }

    /// <summary>
    /// The implicit operator between t and a plain value (int, float, string...), as obscured values have.
    /// </summary>
    static MethodInfo Implicit(Type t, bool toPlain)
    {
        // With toPlain true this finds t to plain, which is used when saving; with false it finds
        // plain to t, which is used when loading. Only operators declared on t itself are
        // searched, the first match is taken, and null means t has none.
        return t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m =>
        {
            if (m.Name != "op_Implicit")
            {
                return false;
            }
            var from = m.GetParameters()[0].ParameterType;
            var plain = toPlain ? m.ReturnType : from;
            return (toPlain ? from : m.ReturnType) == t && (plain.IsPrimitive || plain == typeof(string));
        });
    }
}
