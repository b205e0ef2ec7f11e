/*
 * Forwards its action number to the SwitchObject on the GameManager object, looking that component
 * up after a level load or whenever the reference is missing.
 */
using UnityEngine;

public class SwitchObject_Action : ActionBase {



    SwitchObject _manager;

    void OnLevelWasLoaded() {
        GameObject findManager = GameObject.Find("GameManager");
        if (findManager != null) {
            _manager = findManager.GetComponent<SwitchObject>();
        }
    }
    public override void Action(int _action) {
        print(_action);
        if (_manager == null) {
            OnLevelWasLoaded();
        }
        if (_manager != null) {
            _manager.ShowDifferent(_action);
        }
    }
}
