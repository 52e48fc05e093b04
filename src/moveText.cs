/*
 * Places a floating text one unit above a given transform and plays one of three pop animations.
 * Only popText scales the font with the score; the other two use fixed sizes.
 */
using UnityEngine;
using UnityEngine.UI;

public class moveText : MonoBehaviour {

    public Animator textAnim;

    public Text score_label;

    public void popText(Transform pos, string message, int score) {

        Vector3 newPos = pos.position;

        newPos.y++;

        transform.position = newPos;

        // The font size steps with the score: 50 gives 4, 150 gives 5, and 250 or more gives 6.
        // Negative scores also get 4.
        if (score < 100)
        {
            score_label.fontSize = 4;
        }
        else if (score < 200)
        {
            score_label.fontSize = 5;
        }
        else {

            score_label.fontSize = 6;
        }

        score_label.text = message;

        textAnim.Play("pop");
    }

    public void popTextSlow(Transform pos, string message)
    {

        Vector3 newPos = pos.position;

        newPos.y++;

        transform.position = newPos;

        score_label.text = message;

        score_label.fontSize = 6;

        textAnim.Play("popSlow");
    }

    public void popTextSide(Transform pos, string message)
    {

        Vector3 newPos = pos.position;

        newPos.y++;

        transform.position = newPos;

        score_label.text = message;

        score_label.fontSize = 10;

        textAnim.Play("popSide", 0);

    }

}
