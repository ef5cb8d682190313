/*
 * Base for hull add-ons: subclasses override AddData and OutData, and OutData runs on destroy only
 * after a subclass sets hasApplyTime.
 */
using UnityEngine;

public class CarHullAdd : MonoBehaviour{
    public virtual void AddData() { }
    public virtual void OutData() { }

    bool _hasApplyTime = false;
    public bool hasApplyTime { get { return _hasApplyTime; } protected set { _hasApplyTime = value; } }

    private void OnDestroy() {
        if (hasApplyTime) {
            OutData();
        }
    }
}
