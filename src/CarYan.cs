/*
 * Fires the "play" trigger on each animator in weiqis in turn, rate seconds apart, each time the
 * object is enabled. It fades their sprites in while the in-game car is grounded and faster than 5
 * units per second, and fades them out otherwise.
 */
using UnityEngine;

public class CarYan : MonoBehaviour {
    public Animator[] weiqis;
    public float rate = 0.1f;
    int index = 0;
    // Use this for initialization
    void Start() {

    }
    /// <summary>
    /// Invoke schedules Play again until every animator has been triggered once, so with rate 0.1
    /// and four animators the last one fires about 0.31 seconds after enabling.
    /// </summary>
    void Play() {
        weiqis[index].SetTrigger("play");
        index = index + 1;
        if (index < weiqis.Length) {
            Invoke("Play", rate);
        }
    }
    float time = 3;
    void OnEnable() {
        index = 0;
        time = 3;
        // Enabling starts the sequence again from the first animator and restarts the 3-second
        // hidden delay.
        Invoke("Play", 0.01f);
    }
    float alpha = 1;
    // Update is called once per frame
    void Update() {
        if (InGame.single == null) {
            transform.localScale = Vector3.zero;
            return;
        }
        // The effect stays scaled to zero for the first 3 seconds after enabling, and whenever
        // InGame.single is missing. After that, alpha moves toward 1 or 0 at 1 per second, so a
        // full fade takes one second.
        if (time > 0) {
            time = time - Time.deltaTime;
            transform.localScale = Vector3.zero;
        } else {

            transform.localScale = Vector3.one;
            if (InGame.single.car.rigid.velocity.magnitude > 5 && InGame.single.car.isground) {
                alpha = Mathf.MoveTowards(alpha, 1, 1 * Time.deltaTime);
            } else {
                alpha = Mathf.MoveTowards(alpha, 0, 1 * Time.deltaTime);
            }
        }
        // Alpha is written to every animator's SpriteRenderer each frame, even while the effect is
        // scaled to zero.
        for (int alpha_index = 0; alpha_index < weiqis.Length; alpha_index++) {
            weiqis[alpha_index].gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        }
    }
}
