/*
 * Declares an empty MonoBehaviour component; it defines no fields or methods.
 */
using UnityEngine;

public class InAppPurchaseManagerScript : MonoBehaviour {

}
