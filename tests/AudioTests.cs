using UnityEngine;
using Xunit;

public class AudioTests
{
    static float Mixer(string parameter)
    {
        float value;
        Assert.True(World.Find<AudioManager>().masterMixer.audioMixer.GetFloat(parameter, out value));
        return value;
    }

    [Fact]
    public void VolumesMapOntoTheMixerInDecibels()
    {
        World.Menu();
        AudioManager audio = World.Find<AudioManager>();
        audio.OnChangeMusicVolume(0.5f);
        audio.OnChangeSoundVolume(1f);
        Assert.Equal(-32.5f, Mixer("musicVolume"));
        Assert.Equal(-5f, Mixer("soundVolume"));
        audio.OnChangeMusicVolume(0.04f);
        Assert.Equal(-80f, Mixer("musicVolume"));
        Assert.Equal(0.04f, PlayerPrefs.GetFloat("musicVolume"));
    }
}
