using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public class Cabinet : MonoBehaviour {
    public SpriteRenderer phoneDropped, caseDropped, caseShadow;

    /// <summary>
    /// This class only holds references that are assigned in the inspector.
    /// </summary>
    public Animator phonesAnimator, peppasAnimator, camerasAnimator; //Как работают анимации можно прочитать вот здесь https://docs.unity3d.com/Manual/CreatingAndUsingAnimatorControllers.html

    // Use this for initialization
    void Start () {
       
    }
}
