/*
 * Turns one menu engine emitter on only while the close-up view is open, this emitter's plane is
 * the selected one, and PlaneRecordMgr contains that plane. "ChangePlane" only records whether
 * this plane is selected; emission changes on the next "MainUICloseUpUpdate".
 */
using UnityEngine;

public class PlaneEngineInMenu : MonoBehaviour
{
    private string bindPlane;
    ParticleEmitter emitter;

    private bool isPlaneFocus = false;

    void Awake()
    {
        // 初始关闭
        emitter = gameObject.GetComponent<ParticleEmitter>();
        emitter.emit = false;

        AddListener();
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    public void Init(string bindPlane)
    {
        // Awake has already run by the time Init is called after AddComponent, so until Init the
        // bound name is null and ChangePlane compares against null.
        this.bindPlane = bindPlane;
    }

    /// <summary>注册事件</summary>
    private void AddListener()
    {
        Messenger<string>.AddListener("ChangePlane", OnChangePlane);
        Messenger<bool>.AddListener("MainUICloseUpUpdate", OnMainUICloseUpUpdate);
    }

    /// <summary>撤销事件</summary>
    private void RemoveListener()
    {
        Messenger<string>.RemoveListener("ChangePlane", OnChangePlane);
        Messenger<bool>.RemoveListener("MainUICloseUpUpdate", OnMainUICloseUpUpdate);
    }

    private void OnChangePlane(string planeName)
    {
        isPlaneFocus = planeName == bindPlane;
    }

    private void OnMainUICloseUpUpdate(bool focus)
    {
        bool open = focus && isPlaneFocus && Singleton<PlaneRecordMgr>.inst.ContainsPlane(bindPlane);

        emitter.emit = open;
    }



}
