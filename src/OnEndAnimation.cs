/*
 * Public helpers on an Animator's object: StopAni zeroes its Speed float, or switch off the
 * Animator, hide or destroy the object.
 */
using UnityEngine;

public class OnEndAnimation : MonoBehaviour {

    private Animator ani;

    void Awake() {
        ani = GetComponent<Animator>();
    }

    public void StopAni() {
        ani.SetFloat("Speed", 0);
    }

    public void DisableAni() {
        ani.enabled = false;
    }

    public void Disable() {
        gameObject.SetActive(false);
    }

    public void Destroy() {
        Destroy(gameObject);
    }
}
