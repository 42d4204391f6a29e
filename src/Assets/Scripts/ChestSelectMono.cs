/*
 * Forwards clicks on the three chest item slots to the shared ChestSelectItems instance, one
 * method per slot.
 */
using UnityEngine;

public class ChestSelectMono : MonoBehaviour {

    public ChestSelectMono() { //constructor
    }


    //methods 
    public void ClickOnCard0()
    {
        SingletonMono<ChestSelectItems>.Instance.Item0Selected();
    }

    public void ClickOnCard1()
    {
        SingletonMono<ChestSelectItems>.Instance.Item1Selected();
    }

    public void ClickOnCard2()
    {
        SingletonMono<ChestSelectItems>.Instance.Item2Selected();
    }
}
