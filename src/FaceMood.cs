/*
 * Shows one of several face sprites for a short time, with sound and, for the happy face,
 * confetti. Start collects the children as faces and hides them. ToggleFace grows the face picked
 * by faceMood or shrinks it, and Update times the display so a shown face hides itself after
 * faceTime seconds. KillSprite finishes the hide once the shrink tween is done and removes the
 * confetti.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class FaceMood : MonoBehaviour
{
    public List<GameObject> faces;
    public bool showing;

    /// <summary>
    /// The values index the faces list, so with an empty list at start the first child is nono, the
    /// second meh and the third yaya.
    /// </summary>
    public enum FaceType
    {
        nono = 0,
        meh = 1,
        yaya = 2
    }

    public FaceType faceMood;

    float delay = 0.1f;
    float showTimer;
    float faceTime = 1.5f;
    float fullScaleFace = 0.4f;

    public static FaceMood instance;

    public GameObject confetti;
    GameObject particles;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        foreach (Transform child in transform)
        {
            faces.Add(child.gameObject);

            child.GetComponent<SpriteRenderer>().enabled = false;

            child.transform.localScale = Vector3.zero;
        }
    }

    public IEnumerator ToggleFace()
    {
        // Yields once, so the toggle takes effect on a later frame than its caller.
        yield return new WaitForSeconds(0);

        int faceID = Convert.ToInt32(faceMood);

        if (showing == false)
        {
            faces[faceID].GetComponent<SpriteRenderer>().enabled = true;

            faces[faceID].transform.DOScale(fullScaleFace, delay);
            showing = true;

            //Bring some more excitement/fun to the Lose and Good State
            //Good State
            if (faceMood == FaceType.yaya)
            {
                particles = Instantiate(confetti, transform.position, transform.rotation);

                AudioController.Play("partyhorn");
                AudioController.Play("comedywhistle");

                AudioController.Play("ding");
            }
            //meh State
            else if (faceMood == FaceType.meh)
            {
                AudioController.Play("error");
            }
            else if (faceMood == FaceType.nono)
            {
                AudioController.Play("error2");
            }
        }
        else if (showing == true)
        {
            // Hiding reads faceMood again, so it shrinks whichever face faceMood picks at that
            // moment.
            int faceType = Convert.ToInt32(faceMood);
            faces[faceType].transform.DOScale(0, delay);
            showing = false;

            //after delay also turn off the renderer
            StartCoroutine(KillSprite(faces[faceType].GetComponent<SpriteRenderer>()));
        }
    }

    void Update()
    {
        if (Input.GetKeyDown("t"))
        {
            StartCoroutine(ToggleFace());
        }

        if (showing == true)
        {
            showTimer += Time.deltaTime;
        }

        // The timer only runs while a face is showing, so with faceTime 1.5 a shown face is hidden
        // after just over 1.5 seconds of frames.
        if (showTimer > faceTime)
        {
            StartCoroutine(ToggleFace());
            showTimer = 0;
        }
    }

    /// <summary>
    /// Waits out the 0.1 second shrink tween before disabling the renderer, so the face visibly
    /// scales down first.
    /// </summary>
    public IEnumerator KillSprite(SpriteRenderer s)
    {
        yield return new WaitForSeconds(delay);
        s.enabled = false;

        if (particles != null)
        {
            Destroy(particles);
        }
    }
}
