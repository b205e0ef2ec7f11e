using UnityEngine;

public class ActionBase : MonoBehaviour {

    public ActionBase() {
    }
    public virtual void Action(int _int) {
    }
}
