/*
 * Records integer ids in a list and answers, by a front-to-back scan, whether an id has already
 * been recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class BuffGenerteEffectControl : MonoBehaviour {
    private List<int> m_hasuseridLst = new List<int>();//所有已经吃过了的buff

    public float _r;

    public BuffGenerteEffectControl() {
    }


    /// <summary>
    /// Returns false for a null or empty list. AddLst does not check for duplicates, so the scan
    /// stops at the first match.
    /// </summary>
    private bool bExist(int userid) {
        if (null == m_hasuseridLst) {
            return false;
        }

        if (0 == m_hasuseridLst.Count) {
            return false;
        }

        for (int i = 0; i < m_hasuseridLst.Count; i++) {
            if (m_hasuseridLst[i] == userid) {
                return true;
            }
        }

        return false;
    }

    private void AddLst(int userid) {
        m_hasuseridLst.Add(userid);
    }

    void Update () {
	
	}




}
