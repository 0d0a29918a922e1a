// Stand-in for the Spine runtime (Spine and Spine.Unity): a renderer, not rebuilt. SkeletonAnimation records the
// animation set per track; with no animation data, the host raises a keyed event for the current track
// (AnimationState.RaiseEvent), as the data would.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name) { this.name = name; }
        public string name;
    }

    public class Event
    {
        public Event(string name) { Data = new EventData(name); }
        public EventData Data { get; }
    }

    public class Animation
    {
        public Animation(string name) { Name = name; }
        public string Name { get; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public override string ToString() { return Animation?.Name; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryEventDelegate Event;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry e = new TrackEntry { Animation = new Animation(animationName), Loop = loop };
            tracks[trackIndex] = e;
            return e;
        }
        public TrackEntry GetCurrent(int trackIndex) { return tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null; }
        public void ClearTracks() { tracks.Clear(); }

        /// <summary>The host's part: the current animation of the track fires a keyed event.</summary>
        public void RaiseEvent(string eventName, int trackIndex = 0) { Event?.Invoke(GetCurrent(trackIndex), new Event(eventName)); }
    }

    public class Skeleton
    {
        public float r = 1, g = 1, b = 1, a = 1;
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object { }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1;
        public bool loop;
        public Spine.AnimationState state = new Spine.AnimationState();
        public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState AnimationState { get { return state; } }
        public string AnimationName
        {
            get { return state.GetCurrent(0)?.Animation.Name; }
            set { if (value != AnimationName) state.SetAnimation(0, value, loop); }
        }
        /// <summary>Rebuilds the skeleton from the data asset: a fresh state (handlers are kept) and skeleton.</summary>
        public void Initialize(bool overwrite) { state.ClearTracks(); skeleton = new Skeleton(); }
    }

    public static class SkeletonExtensions
    {
        public static void SetColor(this Skeleton skeleton, Color color) { skeleton.r = color.r; skeleton.g = color.g; skeleton.b = color.b; skeleton.a = color.a; }
    }
}

namespace Spine.Unity.Examples { }
