/*
 * Samples the ship's position into one recording at a fixed interval while recording is on, and
 * copies that recording into a kept list when asked, optionally sending it to the server. StartRun
 * clears the recording and starts sampling, ResumeRun goes on without clearing, ResetForRetry
 * clears without stopping, and OnCrash stops sampling. SaveReplays takes whatever the recording
 * holds at the moment it is called.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriLor.Core;

/// <summary>
/// Records the ship's path through a playthrough as a replay, and keeps and uploads the replays on a crash.
/// </summary>
public class GhostManager : MonoBehaviour
{
    [SerializeField] private bool m_debugGhostReviewMode = false;
    [SerializeField] private float m_sampleInterval = 0.1f;

    private readonly List<Vector3> m_recording = new List<Vector3>();
    private readonly List<List<Vector3>> m_savedReplays = new List<List<Vector3>>();
    private bool m_isRecording;
    private float m_timeToSample;

    public bool DebugGhostReviewMode { get { return m_debugGhostReviewMode; } }

    void Update()
    {
        if (!m_isRecording)
        {
            return;
        }
        // The timer restarts at the full interval rather than carrying the overshoot, so with 0.1
        // s and 0.03 s frames it goes 0.07, 0.04, 0.01, -0.02 and samples every fourth frame, 0.12
        // s apart.
        m_timeToSample -= Time.deltaTime;
        if (m_timeToSample <= 0f)
        {
            m_timeToSample = m_sampleInterval;
            m_recording.Add(Game.Instance.Ship.transform.position);
        }
    }

    public void Reset()
    {
        m_isRecording = false;
        m_recording.Clear();
    }

    public void StartRun()
    {
        Reset();
        m_isRecording = true;
        // Zero makes the first Update after starting take a sample at once.
        m_timeToSample = 0f;
    }

    public void ResumeRun()
    {
        m_isRecording = true;
        m_timeToSample = 0f;
    }

    /// <summary>
    /// A retry's replay holds the new attempt only.
    /// </summary>
    public void ResetForRetry()
    {
        m_recording.Clear();
    }

    public void OnCrash()
    {
        m_isRecording = false;
    }

    public void SaveReplays(bool upload)
    {
        // A copy, so clearing the recording for the next run leaves the saved and uploading replay
        // whole.
        List<Vector3> replay = new List<Vector3>(m_recording);
        m_savedReplays.Add(replay);
        Log.Debug("GhostManager | saved replay of " + replay.Count + " samples");
        if (upload)
        {
            // The log reports a failure when the request hands back null.
            GameServer.Request(this, () => { GameServer.Replays.Add(replay); return replay; }, uploaded =>
                Log.Debug(uploaded != null ? "GhostManager | replay uploaded" : "GhostManager | replay upload failed"));
        }
    }
}
