/*
 * Holds the callbacks waiting on one resource path and runs them when the loader reports the
 * content ready.
 */
using System.Collections.Generic;


namespace AssetComm {
public class AssetCallBackItem {
    public AssetCallBackItem()
    {
        resource = "";
        events = new List<LoadCallBack>();
    }

    public string resource;
    public List<LoadCallBack> events;

    /// <summary>
    /// When bDistinct is set, a callback already in the list is not added again.
    /// </summary>
    public void AddCall(LoadCallBack pCallBack, bool bDistinct)
    {
        if( !bDistinct ) {
            events.Add(pCallBack);
            return;
        }

        for( int i = 0; i < events.Count; ++i ) {
            if( events[i] == pCallBack ) {
                return;
            }
        }
        events.Add(pCallBack);
    }

    public void RemoveCall(LoadCallBack pCallBack, bool bRemoveAll)
    {
        for( int i = events.Count-1; i >= 0; --i ) {
            if( events[i] == pCallBack ) {
                events.RemoveAt(i);
                if( !bRemoveAll ) {
                    return;
                }
            }
        }
    }

    public void DoCall(AssetContent content)
    {
        // Iterates backwards so removals do not skip entries. A callback that returns true, or a
        // null entry, is dropped; one that returns false stays and is called again on the next
        // run.
        for( int i = events.Count-1; i >= 0; --i ) {
            if( events[i] == null || events[i](resource, content) ) {
                events.RemoveAt(i);
            }
        }

    }

    public bool IsCallOver()
    {
        return( events.Count == 0 );
    }
}

}
