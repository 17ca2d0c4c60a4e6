/*
 * Defines an empty attribute that takes a Type, a component holding a list of GameObjects, and a
 * mask component that gives a material the rect's size and half-diagonal, then tweens its circle
 * radius ratio to 1 over ten seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }       
}
public class ItemGroup : MonoBehaviour
{
	public List<GameObject> childList = new List<GameObject>();
}

public class CircleMask : MonoBehaviour
{
	public RectTransform RectTran;
	public Material CmMaterial;

	// Use this for initialization
	void Start ()
	{
		var rect = RectTran.rect;

		CmMaterial.SetFloat ("_Width", rect.width);
		CmMaterial.SetFloat ("_Height", rect.height);
		// Half the diagonal: a 300x400 rect gives 250.
		CmMaterial.SetFloat ("_MaxRadius", (rect.size*0.5f).magnitude);

		CmMaterial.DOFloat (1, "_CircleRadiusRatio", 10).SetEase (Ease.Linear);
	}

}
