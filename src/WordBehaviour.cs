/*
 * Empty subclass that lets Vuforia's word-tracking behaviour be attached as a component.
 */
using UnityEngine;
using Vuforia;

public class WordBehaviour : WordAbstractBehaviour {
}
