/*
 * Syncs an object's scale over a Photon stream as a ScaleModel directs. The writer sends its
 * current scale and records it, and the reader stores the scale it receives. GetScale then moves
 * the current scale toward that network scale each call, according to the model's interpolation
 * option.
 */
using UnityEngine;

public class PhotonTransformViewScaleControl
{
    private PhotonTransformViewScaleModel m_Model;

    private Vector3 m_NetworkScale = Vector3.one;

    public PhotonTransformViewScaleControl(PhotonTransformViewScaleModel model)
    {
        m_Model = model;
    }

    public Vector3 GetNetworkScale()
    {
        return m_NetworkScale;
    }

    public Vector3 GetScale(Vector3 currentScale)
    {
        switch (m_Model.InterpolateOption)
        {
            // Any unknown option falls through to Disabled and snaps straight to the network
            // scale.
            default:
            case PhotonTransformViewScaleModel.InterpolateOptions.Disabled:
                return m_NetworkScale;
            case PhotonTransformViewScaleModel.InterpolateOptions.MoveTowards:
                // The step is at most speed times deltaTime: a speed of 1 at 0.02 s per frame
                // moves at most 0.02 per call.
                return Vector3.MoveTowards(currentScale, m_NetworkScale, this.m_Model.InterpolateMoveTowardsSpeed * Time.deltaTime);
            case PhotonTransformViewScaleModel.InterpolateOptions.Lerp:
                // The factor is speed times deltaTime: 5 * 0.02 = 0.1 closes 10% of the remaining
                // gap per call.
                return Vector3.Lerp(currentScale, m_NetworkScale, this.m_Model.InterpolateLerpSpeed * Time.deltaTime);
        }
    }

    public void OnPhotonSerializeView(Vector3 currentScale, PhotonStream stream, PhotonMessageInfo info)
    {
        // With syncing off nothing is read or written, so m_NetworkScale stays at Vector3.one, and
        // Disabled then returns Vector3.one.
        if (!m_Model.SynchronizeEnabled)
        {
            return;
        }
        if (stream.isWriting)
        {
            stream.SendNext(currentScale);
            m_NetworkScale = currentScale;
        }
        else
        {
            m_NetworkScale = (Vector3)stream.ReceiveNext();
        }
    }
}
