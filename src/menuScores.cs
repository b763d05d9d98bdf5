/*
 * An empty MonoBehaviour; adding it to an object changes no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class menuScores : MonoBehaviour
{
}
