// Stand-in for the Spine runtime (Spine and Spine.Unity): a renderer, not rebuilt. SkeletonAnimation records the
// animation set per track; with no animation data, the host raises a keyed event or a Complete for the current
// track (AnimationState.RaiseEvent / RaiseComplete), as the data would.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public EventData(string name) { this.name = name; }
        public string name;
        public string Name { get { return name; } }
    }

    public class Event
    {
        public Event(string name) { Data = new EventData(name); }
        public EventData Data { get; }
        public int Int;
        public float Float;
        public string String;
    }

    public class Animation
    {
        public Animation(string name) { Name = name; }
        public string Name { get; }
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public Animation Animation;
        public bool Loop;
        public float Delay, TimeScale = 1, TrackTime;
        public override string ToString() { return Animation?.Name; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryDelegate Start, End, Complete;
        public event TrackEntryEventDelegate Event;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();
        public float TimeScale = 1;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (tracks.TryGetValue(trackIndex, out TrackEntry old)) End?.Invoke(old);
            queued.Remove(trackIndex);
            TrackEntry e = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
            tracks[trackIndex] = e;
            Start?.Invoke(e);
            return e;
        }
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (!tracks.ContainsKey(trackIndex)) return SetAnimation(trackIndex, animationName, loop);
            TrackEntry e = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop, Delay = delay };
            if (!queued.ContainsKey(trackIndex)) queued[trackIndex] = new Queue<TrackEntry>();
            queued[trackIndex].Enqueue(e);
            return e;
        }
        public TrackEntry GetCurrent(int trackIndex) { return tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null; }
        public void ClearTracks() { tracks.Clear(); queued.Clear(); }
        public void ClearTrack(int trackIndex) { tracks.Remove(trackIndex); queued.Remove(trackIndex); }

        /// <summary>The host's part: the current animation of the track fires a keyed event.</summary>
        public void RaiseEvent(string eventName, int trackIndex = 0) { Event?.Invoke(GetCurrent(trackIndex), new Event(eventName)); }
        /// <summary>The host's part: the current animation of the track completes; a queued one follows.</summary>
        public void RaiseComplete(int trackIndex = 0)
        {
            TrackEntry e = GetCurrent(trackIndex);
            if (e == null) return;
            Complete?.Invoke(e);
            if (queued.TryGetValue(trackIndex, out var q) && q.Count > 0 && GetCurrent(trackIndex) == e)
            {
                End?.Invoke(e);
                tracks[trackIndex] = q.Dequeue();
                Start?.Invoke(tracks[trackIndex]);
            }
        }
    }

    public class Skeleton
    {
        public float r = 1, g = 1, b = 1, a = 1;
        public float ScaleX = 1, ScaleY = 1;
        public bool FlipX, FlipY;
        public string Skin;
        public void SetSkin(string skinName) { Skin = skinName; }
        public void SetSlotsToSetupPose() { }
        public void SetToSetupPose() { }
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
        public string initialSkinName;
        public Spine.AnimationState state = new Spine.AnimationState();
        public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState AnimationState { get { return state; } }
        public Skeleton Skeleton { get { return skeleton; } }
        public string AnimationName
        {
            get { return state.GetCurrent(0)?.Animation.Name; }
            set { if (value != AnimationName) state.SetAnimation(0, value, loop); }
        }
        /// <summary>Rebuilds the skeleton from the data asset: a fresh state (handlers are kept) and skeleton.</summary>
        public void Initialize(bool overwrite = false, bool initialSkin = false) { state.ClearTracks(); skeleton = new Skeleton(); }
        internal override void CopyState() { state = new Spine.AnimationState(); skeleton = new Skeleton { a = skeleton.a, ScaleX = skeleton.ScaleX, ScaleY = skeleton.ScaleY }; }
    }

    public static class SkeletonExtensions
    {
        public static void SetColor(this Skeleton skeleton, Color color) { skeleton.r = color.r; skeleton.g = color.g; skeleton.b = color.b; skeleton.a = color.a; }
    }
}

namespace Spine.Unity.Examples { }
