/*
 * Thin wrapper over a SoundClip list; getList returns the list itself, so changes through it
 * affect this wrapper.
 */
using SelbeRio.Sound;
using System.Collections.Generic;

public class SoundClipList
{
	public List<SoundClip> sounds;
	
	public SoundClipList()
	{
		sounds = new List<SoundClip>();
	}
	
	public int Count
	{
		get
		{
			return sounds.Count;
		}
	}

    public SoundClip[] ToArray()
    {
        return sounds.ToArray();
    }
	
	public void Add(SoundClip clip)
	{
		sounds.Add(clip);
	}

    public List<SoundClip> getList()
    {
        return sounds;
    }
}
