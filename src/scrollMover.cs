/*
 * Keeps the focused button of a horizontally scrolling list in view. moveNext, movePrevious and
 * moveUp store the new index in scroll_index and pass it to moveScrollPosition. That method picks
 * which button to bring into view and starts animateScroller, which slides the content's x while
 * leaving y untouched. setScrollPosition makes the same choice but jumps there at once. The public
 * methods move nothing when the list has five or fewer buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class scrollMover : MonoBehaviour
{
  public ScrollRect scroller;
  public GameObject[] btns;
  public int scroll_index;
  public Transform scrollContent;
  public float last_scroll;
  public int scroll_selected;
  public string container_id = "";

  /// <summary>
  /// Acts only when container_id is empty, and then just resets scroll_index to 0.
  /// </summary>
  public void loadScrollPosition()
  {
    if (this.container_id == "")
    {
      this.scroll_index = 0;
    }
  }

  //scroll smoothly so the selected button stays in view
  public void moveScrollPosition(int nmb)
  {
    this.scroll_index = nmb;
    // Indexes 0–2 pin the view to button 2, and indexes from 3 up to Length-3 follow the selected
    // button. The last two pin to button Length-3. With 25 buttons, indexes 23 and 24 both show
    // button 22.
    if (this.scroll_index > 2 && this.btns.Length > 5)
    {
      if (this.scroll_index < this.btns.Length - 2)
      {
        StartCoroutine(this.animateScroller(this.btns[nmb].GetComponent<RectTransform>()));
      }
      else if (this.last_scroll == 0)
      {
        StartCoroutine(this.animateScroller(this.btns[this.btns.Length - 3].GetComponent<RectTransform>()));
      }
    }
    else if (this.btns.Length > 5)
    {
      StartCoroutine(this.animateScroller(this.btns[2].GetComponent<RectTransform>()));
    }
  }

  //jump directly to the selected button
  public void setScrollPosition(int nmb)
  {
    // Unlike moveScrollPosition, indexes 0 to 2 leave the content where it is, and the last two
    // indexes jump to button Length-3 without checking last_scroll.
    this.scroll_index = nmb;
    if (this.scroll_index > 2 && this.btns.Length > 5)
    {
      Vector3 pos;
      if (this.scroll_index < this.btns.Length - 2)
      {
        pos = this.scroller.transform.InverseTransformPoint(this.scroller.content.position) - this.scroller.transform.InverseTransformPoint(this.btns[nmb].GetComponent<RectTransform>().position);
      }
      else
      {
        pos = this.scroller.transform.InverseTransformPoint(this.scroller.content.position) - this.scroller.transform.InverseTransformPoint(this.btns[this.btns.Length - 3].GetComponent<RectTransform>().position);
      }
      this.scroller.content.anchoredPosition = new Vector2(pos.x, this.scroller.content.anchoredPosition.y);
    }
  }

  public void moveNext()
  {
    // scroll_index is incremented before the wrap check, so it can briefly equal btns.Length.
    // moveScrollPosition then overwrites it with the wrapped nmb, and the selection call below
    // relies on that. With 10 buttons, index 9 becomes 10, which wraps to 0.
    int nmb = this.scroll_index += 1;
    if (nmb >= this.btns.Length)
    {
      nmb = 0;
    }
    this.moveScrollPosition(nmb);
    UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.btns[this.scroll_index]);
  }

  public void movePrevious()
  {
    // From index 0 this gives -1, which wraps to btns.Length-1. scroll_index holds -1 only until
    // moveScrollPosition stores nmb.
    int nmb = this.scroll_index -= 1;
    if (nmb < 0)
    {
      nmb = this.btns.Length - 1;
    }
    this.moveScrollPosition(nmb);
    UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.btns[this.scroll_index]);
  }

  public void selectInfoHover(GameObject go)
  {
  }

  public void selectHoverExit(GameObject go)
  {
  }

  public void moveDown()
  {
    this.scroll_selected = this.scroll_index;
  }

  public void moveUp()
  {
    this.moveScrollPosition(this.scroll_selected);
  }

  private IEnumerator animateScroller(RectTransform rectToScrollTo)
  {
    float t = 0;
    Vector2 startPos = this.scroller.content.anchoredPosition;
    Vector3 newPos = this.scroller.transform.InverseTransformPoint(this.scroller.content.position) - this.scroller.transform.InverseTransformPoint(rectToScrollTo.position);
    // The target is computed once, before the first frame. Mathf.Lerp clamps its factor, so with
    // t/0.1 the content reaches newPos after 0.1 s and stays there until the 0.2 s loop ends.
    while (t < 0.2)
    {
      this.scroller.content.anchoredPosition = new Vector2(Mathf.Lerp(startPos.x, newPos.x, t / 0.1f), this.scroller.content.anchoredPosition.y);
      t += Time.deltaTime;
      yield return null;
    }
    // The final assignment keeps y too, as the loop does.
    this.scroller.content.anchoredPosition = new Vector2(newPos.x, this.scroller.content.anchoredPosition.y);
  }

  private void ScrollToChildOfContent(RectTransform rectToScrollTo)
  {
    Vector3 pos = this.scroller.transform.InverseTransformPoint(this.scroller.content.position) - this.scroller.transform.InverseTransformPoint(rectToScrollTo.position);
    this.scroller.content.anchoredPosition = new Vector2(pos.x, this.scroller.content.anchoredPosition.y);
  }
}
