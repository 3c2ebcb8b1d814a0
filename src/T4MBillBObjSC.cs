/*
 * Keeps a Renderer and a Transform reference, both hidden from the Inspector, and has no behavior
 * of its own.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;

public class T4MBillBObjSC : MonoBehaviour
{	
	[HideInInspector]
	public Renderer Render;
	[HideInInspector]
	public Transform Transf;
}
