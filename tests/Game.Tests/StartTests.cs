/*
 * Drives the game from its Menu scene like a player, using Play.Do command strings (wait, up,
 * click, type), and checks the scene names, UI scales, texts and audio clips after each step. The
 * first test plays a whole new game, from menu and credits through CharScene and the Selection
 * story to naming the character and arriving in sc. The second stops in character creation and
 * steps hair and face both ways round their lists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameGoesFromTheMenuThroughSelectionToTheVillage()
    {
        Play.Menu();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // After 3.1 s the LOADING_START cover is gone and statue0 is playing the menu clip.
        Play.Do("wait 3.1");
        Assert.Equal(Vector3.zero, Play.Scale("LOADING_START"));
        AudioSource statue = Play.Find<AudioSource>("statue0");
        Assert.True(statue.isPlaying);
        Assert.Equal("menu", statue.clip.name);

        Play.Do("up TAP");
        Assert.Equal(Vector3.one, Play.Scale("MENU0"));
        Assert.Equal(Vector3.zero, Play.Scale("TAP"));
        Play.Do("click CREDITS");
        Assert.Equal(Vector3.one, Play.Scale("CREDITS_SCREEN"));
        Play.Do("click CREDITS");
        Assert.Equal(Vector3.zero, Play.Scale("CREDITS_SCREEN"));

        // NEW_GAME reaches CharScene within 0.1 s and Selection 2 s after that.
        Play.Do("click NEW_GAME", "wait 0.1");
        Assert.Equal("CharScene", SceneManager.GetActiveScene().name);
        Play.Do("wait 2");
        Assert.Equal("Selection", SceneManager.GetActiveScene().name);

        Play.Do("click STORY_NEXT");
        Assert.Equal("story_2", Play.Find<Image>("STORY_IMAGE").sprite.name);
        Assert.StartsWith("IN THE MIDDLE", Play.Text("STORY_TEXT"));
        // The first click showed story_2, and these seven more make eight clicks with STRYP still
        // shown; the ninth hides it.
        for (int i = 2; i <= 8; i++) Play.Do("click STORY_NEXT");
        Assert.Equal(Vector3.one, Play.Scale("STRYP"));
        Play.Do("click STORY_NEXT");
        Assert.Equal(Vector3.zero, Play.Scale("STRYP"));
        Assert.Equal("music_selection", Play.Find<AudioSource>("AUDID").clip.name);

        // The typed name becomes the nick, and sc loads within 0.5 s with the player on
        // SpawnPoint; the village music starts only within the next 0.6 s.
        Play.Do("type Filed Arin", "click DONE", "wait 0.5");
        Assert.Equal("sc", SceneManager.GetActiveScene().name);
        MovementController ply = Play.Player;
        Assert.Equal(GameObject.Find("SpawnPoint").transform.position, ply.transform.position);
        Assert.Equal("Arin", ply.nick.text);
        Assert.Equal("10/10", Play.Text("HP_TEXT"));
        Assert.Equal("5/5", Play.Text("PP_TEXT"));
        AudioSource music = Play.Find<AudioSource>("MusicPlayer");
        Assert.False(music.isPlaying);
        Play.Do("wait 0.6");
        Assert.True(music.isPlaying);
        Assert.Equal("music_eisya", music.clip.name);
        Play.NoErrors();
    }

    [Fact]
    public void HairAndFaceStepThroughTheirStylesAndWrap()
    {
        Play.Menu();
        Play.Do("wait 3.1", "up TAP", "click NEW_GAME", "wait 2.2");
        MovementController ply = Play.Player;
        string[] hairs = { "Wild", "Adventurer", "Eastern", "Royal", "Cool", "Peasant", "Stranger", "Stylish", "Pestilent" };
        for (int step = 1; step <= 9; step++)
        {
            Play.Do("click HAIR_R");
            // The index follows (1 + step) % 9, so the selection starts at 1: step 8 wraps to 0
            // and step 9 returns to 1, and only the matching N_Hair renderer is on. Two HAIR_L
            // clicks then go 1, 0, 8.
            int shown = (1 + step) % 9;
            Assert.Equal(hairs[shown], Play.Text("nhair"));
            Assert.Equal(shown, ply.charhair);
            for (int h = 0; h < 9; h++) Assert.Equal(h == shown, Play.Find<Renderer>(h + "_Hair").enabled);
        }
        Play.Do("click HAIR_L", "click HAIR_L");
        Assert.Equal("Pestilent", Play.Text("nhair"));
        Assert.Equal(8, ply.charhair);
        Assert.True(Play.Find<Renderer>("8_Hair").enabled);
        Assert.False(Play.Find<Renderer>("0_Hair").enabled);

        string[] faces = { "Nice-Guy", "Handsome", "Attractive", "Savage", "Edgy" };
        Texture FaceTexture() { return Play.Find<Renderer>("Face").material.GetTexture("_MainTex"); }
        for (int step = 1; step <= 5; step++)
        {
            Play.Do("click FACE_R");
            // Faces work the same way over 5: step 4 wraps to 0 and step 5 is back at 1, so two
            // FACE_L clicks give 4, Edgy, with texture test3face_4.
            int shown = (1 + step) % 5;
            Assert.Equal(faces[shown], Play.Text("nface"));
            Assert.Equal(shown, ply.charface);
            Assert.Equal("test3face_" + shown, FaceTexture().name);
        }
        Play.Do("click FACE_L", "click FACE_L");
        Assert.Equal("Edgy", Play.Text("nface"));
        Assert.Equal(4, ply.charface);
        Assert.Equal("test3face_4", FaceTexture().name);
        Play.NoErrors();
    }
}
