/*
 * Sets music and sound volumes on the menu's audio manager and checks the mixer: 0.04 gives -80,
 * 0.05 gives about -38.25, and full volume gives -5.
 */
using Xunit;

public class AudioTests
{
    [Fact]
    public void VolumesBelowFiveHundredthsMuteTheMixer()
    {
        World.Menu();
        AudioManager audio = World.Find<AudioManager>();
        audio.OnChangeMusicVolume(0.04f);
        audio.OnChangeSoundVolume(0.05f);
        Assert.Equal(-80f, World.Mixer("musicVolume"));
        Assert.Equal(-38.25f, World.Mixer("soundVolume"), 3);
        audio.OnChangeSoundVolume(1f);
        Assert.Equal(-5f, World.Mixer("soundVolume"));
    }
}
