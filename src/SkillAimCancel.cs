/*
 * Cancels a skill aim when a touch lands on this object's 2D collider. Each frame in which a skill
 * is being aimed, it converts every touch to world space through the camera in its parents and
 * checks the touches in order. The first one inside the collider flags the owner's touch-cancel
 * state and recolors the cancel label. Later touches in that frame are then skipped.
 */
using UnityEngine;

public class SkillAimCancel : MonoBehaviour
{
    Camera touchCamera;
    BoxCollider2D _collider2D;

    bool _bTounch = false;

    void Start()
    {
        touchCamera = transform.GetComponentInParent<Camera>();
        _collider2D = gameObject.GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        if (CoreGame.Instance.GameLogicInstance == null)
        {
            return;
        }

        // Nothing is aimed when the owner's aim skill ID is 0. With no owner, the touch checks
        // still run.
        if (CoreGame.Instance.GameLogicInstance.CarOwner != null && CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID == 0)
        {
            return;
        }

        bool bTouch = Input.touchCount > 0;
        if (bTouch)
        {
            Touch touch;
            int tCount = Input.touchCount;

            // The hit flag is reset only in frames with touches, so it keeps its last value when
            // there are none.
            _bTounch = false;

            for (int i = 0; i < tCount; ++i)
            {
                touch = Input.GetTouch(i);
                Vector2 touchPosition = (Vector2)touchCamera.ScreenToWorldPoint(touch.position);
                if (_bTounch)
                {
                    break;
                }

                JudgeTouching(touchPosition, touch.position);
            }
        }
    }

    void JudgeTouching(Vector2 tp, Vector3 mousetouch)
    {
        if (_bTounch)
        {
            return;
        }

        if (_collider2D.OverlapPoint(tp))
        {
            _bTounch = true;

            if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                CoreGame.Instance.GameLogicInstance.CarOwner._bTouchCancel = true;
                UISingleton<BattleCtrl>.Instance.m_UIBattleView.SetLblSkillCancelColor(new Color(1.0f, 0.972549f, 0.6784314f));

            }
        }
    }

   
}
