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

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay1) {
        this.animationType = animationType;
        delay = delay1;
        direction = LevelControl.Direction.NULL;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay2, LevelControl.Direction direction2) {
        this.animationType = animationType;
        delay = delay2;
        direction = direction2;
        particleTravelTime = 0f;
    }

    public CardAnimationInstruction(CardGraphics.AnimationType animationType, float delay2, GameObject powerGameObject2, float particleTravelTime2) {
        this.animationType = animationType;
        delay = delay2;
        direction = LevelControl.Direction.NULL;
        powerGameObject = powerGameObject2;
        particleTravelTime = particleTravelTime2;
    }
}
