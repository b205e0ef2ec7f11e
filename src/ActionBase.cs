/*
 * Base component; subclasses override the empty virtual Action(int) handler.
 */
using UnityEngine;

public class ActionBase : MonoBehaviour {

    public virtual void Action(int _action) {
    }
}
