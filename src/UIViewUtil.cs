/*
 * Opens, tracks and closes UI windows by asset ID. OpenWindow reserves the ID in ViewDictionary
 * with a null entry and loads the prefab either directly or through AssetInfoMgr. LoadUICallback
 * then instantiates it under the current scene's center container, records the view and links
 * popup windows to the last main or popup window. It then opens the window, plays a sound and
 * hands the object to the caller. OnClose and OnCloseAll destroy views and unload their resources,
 * and SwitchScene drops all records without destroying anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIViewUtil : UISingleton<UIViewUtil>
{
    private readonly Dictionary<UIASSETS_ID, UIWindowViewBase> ViewDictionary = new Dictionary<UIASSETS_ID, UIWindowViewBase>();
    public LinkedList<UIASSETS_ID> linkedWindows = new LinkedList<UIASSETS_ID>();
    /// <summary>
    /// The last window opened with grade main or mainpop; a mainpop window gets the view under this
    /// ID as its previous window.
    /// </summary>
    private UIASSETS_ID LastAssetsID = UIASSETS_ID.NONE;
    public UISceneViewBase CurrentUIScene = null;
    public void SwitchScene()
    {
        ViewDictionary.Clear();
        linkedWindows.Clear();
    }
    public void OpenWindow( UIASSETS_ID Assets_ID, Action<GameObject> OnCallBack )
    {
        if( Assets_ID == UIASSETS_ID.NONE )
            return;
        // Because the ID is reserved with null before loading, opening a window that is already
        // open or still loading does nothing, and its callback is never called.
        if (!ViewDictionary.ContainsKey(Assets_ID))
        {
            // These two windows are loaded synchronously from ResourceManager, so their callback
            // runs before OpenWindow returns.
            if (Assets_ID == UIASSETS_ID.UILoadingView || Assets_ID == UIASSETS_ID.UIMainMenuView)
            {
                // UI窗口
                ViewDictionary.Add(Assets_ID, null);
                GameObject Asset = (ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, Assets_ID.ToString())) as GameObject;
                LoadUICallback(Asset, Assets_ID, OnCallBack);
            }
            else
            {
                ViewDictionary.Add(Assets_ID, null);
                AssetInfoMgr.Instance.LoadUI(Assets_ID, LoadUICallback, OnCallBack);
            }
        }
    }
    private void LoadUICallback(UnityEngine.Object bundle, UIASSETS_ID UI_Asset_ID, Action<GameObject> OnCallBack)
    {
        if( bundle == null )
        {
            // Removing the reservation lets a later OpenWindow try the same ID again.
            ViewDictionary.Remove( UI_Asset_ID );
            return;
        }

        GameObject AnimRootObj = ( UnityEngine.Object.Instantiate( bundle ) ) as GameObject;
        if (AnimRootObj == null)
            return;

        if( CurrentUIScene.Container_Center == null )
        {
            if( ViewDictionary.ContainsKey( UI_Asset_ID ) )
            {
                ViewDictionary.Remove( UI_Asset_ID );
            }
            ClientLog.Instance.LogError( "LoadUICallback...........3333333333333333333333" );
            UnityEngine.Object.Destroy( AnimRootObj );
            return;
        }
        AnimRootObj.transform.SetMountPoint( CurrentUIScene.Container_Center );
        UIWindowViewBase ui = AnimRootObj.GetComponent<UIWindowViewBase>();
        if (ui == null)
            return;
        ViewDictionary[UI_Asset_ID] = ui;
        ui.SetUIASSETSID(UI_Asset_ID);
        if (ui.ViewGrade == UIViewGrade.mainpop)
        {
            // GetUIViewPop gives null when LastAssetsID is NONE or no longer registered, and a
            // null reservation for a window that is still loading.
            ui.SetPreUIASSETSID(GetUIViewPop(LastAssetsID));
            if (LastAssetsID != UI_Asset_ID)
            {
                LastAssetsID = UI_Asset_ID;
            }
        }
        if (ui.ViewGrade == UIViewGrade.main)
        {
            LastAssetsID = UI_Asset_ID;
        }
        ui.Open();
        // The comparison relies on enum order: only IDs with values greater than UILoginView play
        // the open sound.
        if (UI_Asset_ID > UIASSETS_ID.UILoginView)
        {
            SoundTools.PlaySound(SOUND_ID.SOUND_ID_OPENUI, false, 1.0f);
        }
        if (OnCallBack != null)
            OnCallBack(AnimRootObj);
    }
    private UIWindowViewBase GetUIViewPop(UIASSETS_ID Assets_ID)
    {
        if (ViewDictionary.ContainsKey(Assets_ID))
        {
            return ViewDictionary[Assets_ID];
        }
        return null;
    }
    public void OnClose(UIASSETS_ID Assets_ID)
    {
        if (ViewDictionary.ContainsKey(Assets_ID))
        {
            if (Assets_ID > UIASSETS_ID.UILoginView)
            {
                SoundTools.PlaySound(SOUND_ID.SOUND_ID_CLOSEUI, false, 1.0f);
            }
            OnDestroyView(ViewDictionary[Assets_ID]);
            ViewDictionary.Remove(Assets_ID);
        }
    }
    public void OnCloseAll()
    {
        // The values are copied to a list first because removing from the dictionary while
        // enumerating it directly would throw.
        List<UIWindowViewBase> list = ViewDictionary.Values.ToList();
        for (int i = 0; i < list.Count; i++)
        {
            // Main windows and windows still loading survive a close-all; every other grade is destroyed and unloaded.
            if (list[i] == null || list[i].ViewGrade == UIViewGrade.main)
                continue;
            OnDestroyView(list[i]);
            ViewDictionary.Remove(list[i].CurrUIASSETS_ID);
        }
    }
    private void OnDestroyView( UIWindowViewBase windowBase )
    {
        UnityEngine.Object.Destroy( windowBase.gameObject );
        ResourceManager.DeleteResource( windowBase.CurrUIASSETS_ID.ToString() );
    }
}
