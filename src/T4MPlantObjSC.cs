/*
 * Empty MonoBehaviour with no fields, methods or behavior.
 */
using UnityEngine;

public class T4MPlantObjSC : MonoBehaviour {


}
