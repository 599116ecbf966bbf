/*
 * Plays voice clips loaded from the Resources "Audio/" folder one at a time on this object's
 * AudioSource, queuing any request made while a clip plays. Update drains the queue and disables
 * the component once it is empty, and each Add method enables it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioRadio : MonoBehaviour
{

    private string[] OkMessages = { "ok1", "ok2", "ok3", "ok4", "ok5" };

     [HideInInspector]
    public Queue<string> Messages;
    // Use this for initialization
    void Start()
    {
        Messages = new Queue<string>();
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the component is enabled. When a clip ends, the next queued name
        // is played, and an empty queue switches Update off until an Add call.
        if (!GetComponent<AudioSource>().isPlaying)
        {
            if (Messages.Count == 0)
                this.enabled = false;
            else
            {
                GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", Messages.Dequeue()));
                GetComponent<AudioSource>().Play();
            }
        }
    }

    public void AddAudioOkMessage()
    {
        // The integer overload of Random.Range excludes its maximum, so the index is 0 to 4 and
        // any of the five clips can be picked.
        string audiomessage = OkMessages[Random.Range(0, OkMessages.Length)];

        // A new message waits only if a clip is playing; otherwise it starts at once and Update is
        // enabled to play what arrives later.
        if (GetComponent<AudioSource>().isPlaying)
        {
            Messages.Enqueue(audiomessage);
        }
        else
        {
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", audiomessage));
            GetComponent<AudioSource>().Play();
            this.enabled = true;
        }
    }

    public void AddAudioMessage(string message)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            Messages.Enqueue(message);

        }
        else
        {
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(string.Format("Audio/{0}", message));
            GetComponent<AudioSource>().Play();
            this.enabled = true;
        }
    }
}
