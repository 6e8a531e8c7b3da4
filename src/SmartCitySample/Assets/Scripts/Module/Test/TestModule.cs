/*
 * Keeps three lazily created views: test, photo and animation-button list. Each Show builds its
 * view on the first call and then shows it. Each Destroy tears the view down and nulls the field,
 * so the next Show rebuilds it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestModule : BaseModule
{
    private TestVIew _TestView;
    private PhotoView _PhotoView;

    private AniButtonListView _AniButtonListView;

    public TestModule()
    {
     
    }

    public void ShowTestView()
    {
        if (_TestView == null)
        {
            _TestView = new TestVIew(URLConst.TEST_VIEW);
        }
        _TestView.Show();
    }

    public void DestroyTestView()
    {
        if (_TestView != null)
        {
            _TestView.Destory();
            _TestView = null;
        }
    }


    public void ShowPhotoView() {
        if (this._PhotoView == null) {
            this._PhotoView = new PhotoView(URLConst.PHOTO_VIEW);     
        }
        this._PhotoView.Show();
    }

	public void DestroyPhotoView() {
		if (this._PhotoView != null) {
			this._PhotoView.Destory();
			_PhotoView = null;
		}
	}

    public void ShowAniButtonListView(List<string> aniList)
    {
        if (this._AniButtonListView == null)
        {
            // aniList is read only when the view is built; while the view exists, later calls show
            // the original buttons and ignore aniList.
            this._AniButtonListView = new AniButtonListView(URLConst.ANI_BUTTON_LIST_VIEW,aniList);
        }
        this._AniButtonListView.Show();
    }

    public void DestroyAniButtonListView()
    {
        if (this._AniButtonListView != null)
        {
            this._AniButtonListView.Destory();
            this._AniButtonListView = null;
        }
    }


}
