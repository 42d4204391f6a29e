/*
 * Runs a six-slide tutorial overlay for a level. ShowTutorial spawns a click catcher at once, then
 * on timers a dark backdrop, the first slide and the OK button. Each TutorialClickOnOKButton
 * advances currentSlide and replaces the shown slide. After the last slide it tears the overlay
 * down, resets the counter and returns LevelControl to the WAITING state. The slide prefab array
 * needs at least six entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    #region Variables

    public GameObject[] tutorialSlidePrefab;
    public GameObject tutorialClickCatcherPrefab;
    public GameObject blackThigPrefab;
    public GameObject buttonGameObject;

    LevelControl levelControl;

    GameObject[] slide;
    GameObject clickCatcher;
    GameObject blackThing;

    private int currentSlide;

    #endregion Variables

    #region Unity Methods

    void Awake()
    {
        levelControl = GetComponent<LevelControl>();

        // Holds the spawned slide instances; its size of 6 must match the slide count used in
        // ShowCurrentSlide.
        slide = new GameObject[6];
        currentSlide = 0; //will be incremented by 1 when we click ok button

        // The OK button stays hidden until ActivateButtonAndShowAnimation runs.
        buttonGameObject.SetActive(false);
    }

    #endregion Unity Methods

    #region Tutorial Methods

    public void ShowTutorial()
    {
        InstantiatePrefabKeepingItsPosition(tutorialClickCatcherPrefab, ref clickCatcher);

        // The coroutines start together, so each delay counts from this call: backdrop at 1.5 s,
        // first slide at 2.5 s, button at 3.5 s.
        StartCoroutine(ShowBlackThingAfterTimer(1.5f));
        StartCoroutine(ActivateButtonAndShowAnimation(3.5f));
        StartCoroutine(InstantiateFirstSlideAfterTimer(2.5f));
    }

    private IEnumerator InstantiateFirstSlideAfterTimer(float timer)
    {
        yield return new WaitForSeconds(timer);
        InstantiatePrefabKeepingItsPosition(tutorialSlidePrefab[0], ref slide[0]);    //show first slide
    }

    private IEnumerator ShowBlackThingAfterTimer(float timer)
    {
        yield return new WaitForSeconds(timer);
        InstantiatePrefabKeepingItsPosition(blackThigPrefab, ref blackThing);
    }

    private IEnumerator ActivateButtonAndShowAnimation(float timer)
    {
        yield return new WaitForSeconds(timer);
        buttonGameObject.SetActive(true);
        buttonGameObject.GetComponent<Animator>().SetTrigger("Appear");
    }

    private void InstantiatePrefabKeepingItsPosition(GameObject gameObject, ref GameObject gameObjectReference)
    {
        // The copy is instantiated without a parent, so it keeps the prefab's own position.
        // Turning it off and on again makes its components receive OnDisable and OnEnable once
        // more.
        gameObjectReference = Instantiate(gameObject);
        gameObjectReference.SetActive(false);
        gameObjectReference.SetActive(true);
    }

    public void TutorialClickOnOKButton()
    {
        // Counting from 0, clicks one to five show slides 1 to 5, and the sixth click closes the
        // tutorial.
        currentSlide++;

        ShowCurrentSlide();
    }

    private void ShowCurrentSlide()
    {
        if (currentSlide < 6)
        {
            for (int i = 0; i < 6; i++)
            {
                if (i != currentSlide)
                {
                    // Destroyed entries are left in the array; Unity's null comparison treats them
                    // as null on later passes.
                    if (slide[i] != null)
                        Destroy(slide[i].gameObject);
                }
                else
                    InstantiatePrefabKeepingItsPosition(tutorialSlidePrefab[i], ref slide[i]);    //show current slide
            }
        }
        else
        {
            // Here currentSlide is 6, so every slide is destroyed.
            for (int i = 0; i < 6; i++)
            {
                if (i != currentSlide)
                {
                    if (slide[i] != null)
                        Destroy(slide[i]);
                }
            }
            buttonGameObject.SetActive(false);

            if (clickCatcher != null)
                Destroy(clickCatcher.gameObject);

            if (blackThing != null)
                Destroy(blackThing);

            levelControl.ShowTutorialWrongCellArrows();

            // Resetting lets a later ShowTutorial start again from the first slide.
            currentSlide = 0;

            levelControl.gameState = LevelControl.GameState.WAITING;
        }
    }
    #endregion
}
