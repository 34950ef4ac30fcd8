/*
 * Applies car paint changes to a car's body material, either at once or by tweening. Public fields
 * mirror the shader properties. UpdateValues copies them from a material, tweens move them toward
 * a target material, and Change writes them all back to the body material. The static entry points
 * route to the instance registered in Awake, so a MaterialManager must be awake before any of them
 * is called.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using System;
using Spine.Unity;

public class MaterialManager : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds and easing, shared by every paint tween.
    /// </summary>
    public static float duration = 0.5f;
    public static EaseType easeType = EaseType.Linear;

    private CarResources carResources;

    /// <summary>
    /// Tween targets: HOTween finds these by field name, so renaming a field means updating the
    /// matching string in ChangeColorAnimatingInstance.
    /// </summary>
    [NonSerialized]
    public Color color, candyColor;

    [NonSerialized]
    public float specPower;

    [NonSerialized]
    public float newSpecular_pow;

    [NonSerialized]
    public float fresnelPower, fresnelScale;

    [NonSerialized]
    public float colorFresnelPower, colorFresnelScale;

    [NonSerialized]
    public float reflectionPower;

    [NonSerialized]
    public float metallPower;

    private readonly List<Tweener> tweeners = new List<Tweener>();

    private static MaterialManager Instance { get; set; }

    /// <summary>
    /// With force set, the target material is applied at once; otherwise the fields tween from the
    /// body's current values over duration.
    /// </summary>
    public static void ChangeColorAnimating(CarResources car, Material mat, bool force)
    {
        if (force)
        {
            Instance.ChangeColorImmediateInstance(car, mat);
        }
        else
        {
            Instance.ChangeColorAnimatingInstance(car, mat);
        }
    }

    public static void ChangeVynil(CarResources car, Texture2D texture)
    {
        Instance.ChangeVynilInstance(car, texture);
    }

    /// <summary>
    /// Disks skip the instance and go straight to the car.
    /// </summary>
    public static void ChangeDisk(CarResources car, Transform prefab)
    {
        car.UpdateDisks(prefab);
    }

    /// <summary>
    /// A property the material lacks leaves its field holding the previous value.
    /// </summary>
    void UpdateValues(Material mat)
    {
        if (mat.HasProperty("_Color"))
        {
            color = mat.GetColor("_Color");
        }

        if (mat.HasProperty("_CandyColor"))
        {
            candyColor = mat.GetColor("_CandyColor");
        }

        if (mat.HasProperty("_SpecPower"))
        {
            specPower = mat.GetFloat("_SpecPower");
        }

        if (mat.HasProperty("_Specular_pow"))
        {
            newSpecular_pow = mat.GetFloat("_Specular_pow");
        }

        if (mat.HasProperty("_Fresnel_pow"))
        {
            fresnelPower = mat.GetFloat("_Fresnel_pow");
        }

        if (mat.HasProperty("_Fresnel_scale"))
        {
            fresnelScale = mat.GetFloat("_Fresnel_scale");
        }

        if (mat.HasProperty("_CFresnel_pow"))
        {
            colorFresnelPower = mat.GetFloat("_CFresnel_pow");
        }

        if (mat.HasProperty("_CFresnel_scale"))
        {
            colorFresnelScale = mat.GetFloat("_CFresnel_scale");
        }

        if (mat.HasProperty("_Reflection_pow"))
        {
            reflectionPower = mat.GetFloat("_Reflection_pow");
        }

        if (mat.HasProperty("_Metall_pow"))
        {
            metallPower = mat.GetFloat("_Metall_pow");
        }
    }

    /// <summary>
    /// Writes every mirrored field to the current car's body material, skipping properties its
    /// shader lacks.
    /// </summary>
    void Change()
    {
        Material mat = carResources.bodyMaterial;
        UpdateMaterial(mat, "_Color", ref color);
        UpdateMaterial(mat, "_CandyColor", ref candyColor);
        UpdateMaterial(mat, "_SpecPower", ref specPower);
        UpdateMaterial(mat, "_Specular_pow", ref newSpecular_pow);
        UpdateMaterial(mat, "_Fresnel_pow", ref fresnelPower);
        UpdateMaterial(mat, "_Fresnel_scale", ref fresnelScale);
        UpdateMaterial(mat, "_CFresnel_pow", ref colorFresnelPower);
        UpdateMaterial(mat, "_CFresnel_scale", ref colorFresnelScale);
        UpdateMaterial(mat, "_Reflection_pow", ref reflectionPower);
        UpdateMaterial(mat, "_Metall_pow", ref metallPower);
    }

    void UpdateMaterial(Material mat, string propName, ref Color prop)
    {
        if (mat.HasProperty(propName))
        {
            mat.SetColor(propName, prop);
        }
    }

    void UpdateMaterial(Material mat, string propName, ref float prop)
    {
        if (mat.HasProperty(propName))
        {
            mat.SetFloat(propName, prop);
        }
    }

    /// <summary>
    /// Killing running tweens first keeps two paint changes from fighting over the same fields.
    /// </summary>
    void KillTweeners()
    {
        foreach (var tweener in tweeners)
        {
            tweener.Kill();
        }
        tweeners.Clear();
    }

    void ChangeColorAnimatingInstance(CarResources car, Material mat)
    {
        KillTweeners();
        carResources = car;
        // Seeding the fields from the body material makes the body's current look the starting
        // point of every tween.
        UpdateValues(carResources.bodyMaterial);

        AddTweener(mat, "candyColor", "_CandyColor", ref candyColor, false);
        AddTweener(mat, "specPower", "_SpecPower", ref specPower);
        AddTweener(mat, "newSpecular_pow", "_Specular_pow", ref newSpecular_pow);

        AddTweener(mat, "fresnelPower", "_Fresnel_pow", ref fresnelPower);
        AddTweener(mat, "fresnelScale", "_Fresnel_scale", ref fresnelScale);
        AddTweener(mat, "colorFresnelPower", "_CFresnel_pow", ref colorFresnelPower);
        AddTweener(mat, "colorFresnelScale", "_CFresnel_scale", ref colorFresnelScale);
        AddTweener(mat, "reflectionPower", "_Reflection_pow", ref reflectionPower);
        AddTweener(mat, "metallPower", "_Metall_pow", ref metallPower);
        // Only this tween gets Change as its OnUpdate, which writes every field onto the body
        // material together. It is added last, after the other tweens, and runs even when the
        // colour itself already matches.
        AddTweener(mat, "color", "_Color", ref color, true);
    }

    void AddTweener(Material mat, string varName, string matName, ref Color prop, bool complete = false)
    {
        if (!mat.HasProperty(matName))
        {
            return;
        }

        Color propFrom = mat.GetColor(matName);
        // A property that already matches the target gets no tween, unless it carries Change.
        if (prop == propFrom && !complete)
            return;
        // HOTween.To moves the field from its current value to propFrom, which holds the target
        // material's value.
        TweenParms parms = new TweenParms().Prop(varName, propFrom).Ease(easeType);
        if (complete)
            parms = parms.OnUpdate(Change);
        tweeners.Add(HOTween.To(this, duration, parms));
    }

    void AddTweener(Material mat, string varName, string matName, ref float prop)
    {
        if (!mat.HasProperty(matName))
        {
            return;
        }

        float propFrom = mat.GetFloat(matName);
        // Unlike colours, a matching float never tweens; Change, driven by the colour tween, still
        // writes it each update.
        if (propFrom == prop)
            return;
        tweeners.Add(HOTween.To(this, duration, new TweenParms().Prop(varName, propFrom).Ease(easeType)));
    }

    /// <summary>
    /// Sets the vinyl texture directly, with no tween.
    /// </summary>
    void ChangeVynilInstance(CarResources car, Texture2D texture)
    {
        Material mat = car.bodyMaterial;
        mat.SetTexture("_VinylTex", texture);
    }

    /// <summary>
    /// Reads the target material into the fields, then writes them onto the car's body; running
    /// tweens are not stopped here.
    /// </summary>
    void ChangeColorImmediateInstance(CarResources car, Material mat)
    {
        carResources = car;
        UpdateValues(mat);
        Change();
    }

    /// <summary>
    /// The last MaterialManager to wake becomes the target of the static calls.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
}
