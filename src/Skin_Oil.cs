/*
 * Empty skin component with no fields or behaviour.
 */
using UnityEngine;

public class Skin_Oil : MonoBehaviour
{

}
