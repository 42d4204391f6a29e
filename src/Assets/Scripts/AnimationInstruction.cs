/*
 * Carries the settings for one card animation: its type, a delay, and an optional direction, a
 * particle target with its travel time, two card data slots, a row and a text code. Each
 * constructor takes a longer prefix of these settings and fills the rest with NULL enum values and
 * zero times. No constructor sets cardData1, cardData2, row or textCode, so they keep their
 * defaults until assigned.
 */
using UnityEngine;

public class CardAnimationInstruction {
    public CardGraphics.AnimationType animationType;
    public float delay;

    public LevelControl.Direction direction;

    //for particle travel
    public GameObject powerGameObject;
    public float particleTravelTime;

    public CardData cardData1;
    public CardData cardData2;

    public int row;

    public int textCode; //for visualText

    /// <summary>
    /// Starts with animationType NULL and zero delay; every field is public, so it can be set
    /// afterwards.
    /// </summary>
    public CardAnimationInstruction() {
        animationType = CardGraphics.AnimationType.NULL;
        delay = 0.0f;
        direction = LevelControl.Direction.NULL;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType) {
        this.animationType = animationType;
        delay = 0.0f;
        direction = LevelControl.Direction.NULL;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay) {
        this.animationType = animationType;
        this.delay = delay;
        direction = LevelControl.Direction.NULL;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay, LevelControl.Direction direction) {
        this.animationType = animationType;
        this.delay = delay;
        this.direction = direction;
        particleTravelTime = 0f;
    }

    /// <summary>
    /// This is the only constructor that sets powerGameObject; the others leave it null.
    /// </summary>
    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay, GameObject powerGameObject, float particleTravelTime) {
        this.animationType = animationType;
        this.delay = delay;
        direction = LevelControl.Direction.NULL;
        this.powerGameObject = powerGameObject;
        this.particleTravelTime = particleTravelTime;
    }
}
