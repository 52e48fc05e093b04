/*
 * Lays out and labels one mission row, then plays the animator state named by its type.
 * updateStatus redoes the label and the animation without moving the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class missionItem : MonoBehaviour {

    public Text mission_nmb;

    public Text mission_title;

    public Animator mission_anim;

    public RectTransform trans;

    public void setMissionInfo(int nmb, string title, string reward, string type, Transform xpos) {

        trans.localScale = new Vector3(1f, 1f, 1f);

        Vector3 newpos = trans.localPosition;

        // Rows step 240 units down per number, starting 250 above xpos: nmb 1 sits at xpos y plus
        // 10, and nmb 2 at xpos y minus 230.
        newpos.y = xpos.localPosition.y - (nmb * 240) + 250;

        newpos.x = 0;

        trans.localPosition = newpos;

        mission_nmb.text = "" + nmb + "";

        string col = "FFB41AFF";

        // A disabled mission shows its reward in a different color, set through the rich-text
        // color tag.
        if (type == "disabled")
        {
            col = "A7A7A7FF";
        }

        mission_title.text = title + "\n" + "<size=40>" + "<color=" + '"' + "#" + col + '"' + ">" + reward + "</color></size>";

        mission_anim.Play(type);

    }

    public void updateStatus(string title, string reward, string type)
    {

        string col = "FFB41AFF";

        if (type == "disabled")
        {
            col = "A7A7A7FF";
        }

        mission_title.text = title + "\n" + "<size=40>" + "<color=" + '"' + "#" + col + '"' + ">" + reward + "</color></size>";

        mission_anim.Play(type);

    }
	
}
