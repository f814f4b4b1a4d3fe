/*
 * An empty MonoBehaviour with no fields or methods, so it has no behaviour.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
}
