/*
 * Drives a horizontal carousel over the children of contentParent, centered on curShowIndex. Init
 * collects the children with their PartsShopCarItem components and UpdateContent places them at
 * once; ShowIndex or ShowNext sets a clamped target, and Update blends position, scale and depth
 * from the old center to the new one over duration seconds before committing it and snapping to
 * the final layout. Init must run before Update, which reads the arrays it builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartsShopCar : MonoBehaviour
{

    public GameObject contentParent;

    Transform[] m_contentArray;

    public int curShowIndex;
    int nextIndex;

    float curDuration;

    public float width = 150f;
    public float minScale = 0.5f;
    public int depthFactor = 10;
    public AnimationCurve posCurve;
    public AnimationCurve depthCurve;
    float duration = 0.1f;

    bool m_isMoving;

    List<PartsShopCarItem> m_viewItemList;


    void Start()
    {
        Init();
    }

    void Update()
    {
        if (m_contentArray.Length <= 0)
            return;

        // The finish check comes before blending, so once curDuration passes duration the new
        // center is committed, UpdateContent snaps exact values and the blend below is skipped
        // that frame.
        curDuration += Time.deltaTime;
        if (m_isMoving && curDuration > duration)
        {
            curShowIndex = nextIndex;
            m_isMoving = false;

            UpdateContent();
        }

        if (m_isMoving)
        {
            // Stays within 0..1 while moving; with duration 0.1 and 0.05 s elapsed, factor is 0.5.
            float factor = curDuration / duration;
            for (int i = 0; i < m_contentArray.Length; i++)
            {
                float targetPosition = Mathf.Lerp(GetTargetPosByIndex(i, curShowIndex), GetTargetPosByIndex(i, nextIndex), posCurve.Evaluate(factor));
                m_contentArray[i].localPosition = new Vector3(targetPosition, 0, 0);

                int fromDepthIncrement, toDepthIncrement;
                float targetScale = Mathf.Lerp(GetTargetScaleByIndex(i, curShowIndex, out fromDepthIncrement), GetTargetScaleByIndex(i, nextIndex, out toDepthIncrement), posCurve.Evaluate(factor));
                m_contentArray[i].localScale = Vector3.one * targetScale;


                // Depth follows depthCurve rather than posCurve and is truncated to int; the
                // highlight still refers to the old center until the move finishes.
                m_viewItemList[i].SetDepth((int)Mathf.Lerp(fromDepthIncrement, toDepthIncrement, depthCurve.Evaluate(factor)), iseffect(i, curShowIndex));
            }
        }
    }

    public void ShowNext(bool left)
    {
        // This local shadows the nextIndex field; ShowIndex sets the field.
        int nextIndex = left ? curShowIndex - 1 : curShowIndex + 1;
        ShowIndex(nextIndex);
    }

    public void ShowIndex(int index) {
        nextIndex = index;
        nextIndex = Mathf.Clamp(nextIndex, 0, m_contentArray.Length - 1);

        // A target equal to the current center, as when clamping at either end, starts no move.
        if (nextIndex != curShowIndex)
        {
            m_isMoving = true;
            curDuration = 0;
        }
    }

    float[] m_scaleArray;

    public void Init()
    {
        m_contentArray = new Transform[contentParent.transform.childCount];
        for (int i = 0; i < m_contentArray.Length; i++)
        {
            m_contentArray[i] = contentParent.transform.GetChild(i);
        }

        m_viewItemList = new List<PartsShopCarItem>();
        // m_viewItemList stays parallel to m_contentArray by index, adding PartsShopCarItem where
        // a child lacks one.
        for (int i = 0; i < m_contentArray.Length; i++)
        {
            PartsShopCarItem carItem = m_contentArray[i].gameObject.GetComponent<PartsShopCarItem>();
            if (carItem == null)
            {
                carItem = m_contentArray[i].gameObject.AddComponent<PartsShopCarItem>();
            }
            m_viewItemList.Add(carItem);
        }

        if (m_contentArray.Length <= 0)
            return;

        m_scaleArray = new float[m_contentArray.Length];

        // Only the center gets scale 1; every other offset gets 0.8.
        for (int i = 0; i < m_scaleArray.Length; i++)
        {
            if (i == 0)
            {
                m_scaleArray[i] = 1;
            }
            else
            {
                m_scaleArray[i] = 0.8f;                 //别的scale从里到外依次为0.8
            }
        }
        UpdateContent();
    }

    void UpdateContent()
    {
        for (int i = 0; i < m_contentArray.Length; i++)
        {
            m_contentArray[i].localPosition = new Vector3(GetTargetPosByIndex(i,curShowIndex), 0, 0);

            int depthIncrement;
            m_contentArray[i].localScale = Vector3.one * GetTargetScaleByIndex(i, curShowIndex, out depthIncrement);

            m_viewItemList[i].SetDepth(depthIncrement, iseffect(i, curShowIndex));
        }
    }

    float GetTargetPosByIndex(int index,int centerIndex)
    {
        float targetPos = 0;
        int indexOffset = index - centerIndex;
        // With width 150, index 3 and center 1 give 300.
        targetPos = width * indexOffset;
        return targetPos;
    }

    bool iseffect(int index, int centerIndex)
    {
        int indexOffset = Mathf.Abs(centerIndex - index);
        if (indexOffset == 0)
        {
            return true;
        }
        return false;
    }

    float GetTargetScaleByIndex(int index,int centerIndex,out int depthIncrement)
    {
        float scale = 1;
        int inedxOffset = Mathf.Abs(centerIndex - index);

        if (inedxOffset < m_scaleArray.Length)
        {
            scale = m_scaleArray[inedxOffset];
            // Closer items get larger increments: with 5 items and depthFactor 10, offset 0 gives
            // 50 and offset 4 gives 10.
            depthIncrement = (m_scaleArray.Length - inedxOffset) * depthFactor;
        }
        else
        {
            scale = minScale;
            depthIncrement = 0;
        }
 
        return scale;
    }

    [ContextMenu("ReSet")]
    public void ReSet()
    {
        Init();
    }

}
