/*
 * Scripts one 27-line dialogue on top of EnterStoryTrigger. It overrides the fifteen virtual steps
 * of BaseStoryTrigger and adds steps 16 to 27. Each step n sets nameID and textID to n - 1, picks
 * a faceImageID, sends the value through SetStoryTextSystemValue and queues step n + 1; only step
 * 27 passes null. Because storyTextSystemValue keeps its fields between steps,
 * faceImageCharacterID is set only where it switches between 0 and 1, and otherwise carries over.
 */
using UnityEngine;
using DG.Tweening;
using SolratroAdventure;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;



public class Demo0225Story_01 : EnterStoryTrigger
{
    #region 对应故事发生的事件



    /// <summary>
    /// Sets the same starting fields as the base first step, except faceImageID 14 instead of 0,
    /// and also calls SetBackground(2) on the singleton before the first line.
    /// </summary>
    protected override void TextAction1()
    {
        storyTextSystemValue.faceImageCharacterID = 0;
        // faceImageCharacterID 0 is set once here and held through step 8; step 9 is the first to
        // change it.
        storyTextSystemValue.faceImageID = 14;
        storyTextSystemValue.nameID = 0;
        storyTextSystemValue.textID = 0;
        storyTextSystemValue.soundID = 0;
        // Fixes the window at the Up position with absolute positioning on for the whole dialogue,
        // since no later step changes either.
        storyTextSystemValue.absoluteStoryWindowPosition = (int)AbsoluteStoryWindowPosition.Up;
        Singleton<StoryTextSystem>.Instance.AbsolutePosition = true;
        storyTextSystemValue.autoText = false;
        storyTextSystemValue.winShake = false;
        storyTextSystemValue.fontSize = 16f;
        Singleton<StoryTextSystem>.Instance._isUseNarration = false;
        Singleton<StoryTextSystem>.Instance.SetBackground(2);

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction2);
    }

    protected override void TextAction2()
    {
        storyTextSystemValue.faceImageID = 15;
        storyTextSystemValue.nameID = 1;
        storyTextSystemValue.textID = 1;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction3);
    }

    protected override void TextAction3()
    {
        storyTextSystemValue.faceImageID = 13;
        storyTextSystemValue.nameID = 2;
        storyTextSystemValue.textID = 2;


        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction4);
    }

    protected override void TextAction4()
    {
        // Same faceImageID as step 2; here and in step 5 only nameID and textID differ from the
        // step before.
        storyTextSystemValue.faceImageID = 15;
        storyTextSystemValue.nameID = 3;
        storyTextSystemValue.textID = 3;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction5);
    }

    protected override void TextAction5()
    {
        storyTextSystemValue.faceImageID = 15;
        storyTextSystemValue.nameID = 4;
        storyTextSystemValue.textID = 4;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction6);
    }

    protected override void TextAction6()
    {
        storyTextSystemValue.faceImageID = 14;
        storyTextSystemValue.nameID = 5;
        storyTextSystemValue.textID = 5;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction7);
    }

    protected override void TextAction7()
    {
        storyTextSystemValue.faceImageID = 0;
        storyTextSystemValue.nameID = 6;
        storyTextSystemValue.textID = 6;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction8);
    }

    protected override void TextAction8()
    {
        storyTextSystemValue.faceImageID = 7;
        storyTextSystemValue.nameID = 7;
        storyTextSystemValue.textID = 7;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction9);
    }

    /// <summary>
    /// First switch to faceImageCharacterID 1. Step 10 sets no faceImageCharacterID and so keeps 1,
    /// with faceImageID 6.
    /// </summary>
    protected override void TextAction9()
    {
        storyTextSystemValue.faceImageCharacterID = 1;
        storyTextSystemValue.faceImageID = 1;
        storyTextSystemValue.nameID = 8;
        storyTextSystemValue.textID = 8;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction10);
    }

    protected override void TextAction10()
    {
        storyTextSystemValue.faceImageID = 6;
        storyTextSystemValue.nameID = 9;
        storyTextSystemValue.textID = 9;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction11);
    }

    /// <summary>
    /// Back to 0 for one line, then step 12 switches to 1 and step 13 back to 0; steps 14 and 15
    /// inherit 0.
    /// </summary>
    protected override void TextAction11()
    {
        storyTextSystemValue.faceImageCharacterID = 0;
        storyTextSystemValue.faceImageID = 14;
        storyTextSystemValue.nameID = 10;
        storyTextSystemValue.textID = 10;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction12);
    }

    protected override void TextAction12()
    {
        storyTextSystemValue.faceImageCharacterID = 1;
        storyTextSystemValue.faceImageID = 7;
        storyTextSystemValue.nameID = 11;
        storyTextSystemValue.textID = 11;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction13);
    }

    protected override void TextAction13()
    {
        storyTextSystemValue.faceImageCharacterID = 0;
        storyTextSystemValue.faceImageID = 3;
        storyTextSystemValue.nameID = 12;
        storyTextSystemValue.textID = 12;


        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction14);
    }

    protected override void TextAction14()
    {
        storyTextSystemValue.faceImageID = 3;
        storyTextSystemValue.nameID = 13;
        storyTextSystemValue.textID = 13;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction15);
    }

    /// <summary>
    /// The base step 15 passes null, but this override queues TextAction16, so the dialogue runs on
    /// past the base's fifteen lines.
    /// </summary>
    protected override void TextAction15()
    {
        storyTextSystemValue.faceImageID = 15;
        storyTextSystemValue.nameID = 14;
        storyTextSystemValue.textID = 14;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction16);
    }

    /// <summary>
    /// Steps 16 to 27 are new and not virtual, so a subclass of this class can override steps 1 to
    /// 15 but not these.
    /// </summary>
    protected void TextAction16()
    {
        storyTextSystemValue.faceImageCharacterID = 1;
        storyTextSystemValue.faceImageID = 14;
        storyTextSystemValue.nameID = 15;
        storyTextSystemValue.textID = 15;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction17);
    }

    /// <summary>
    /// Sets faceImageCharacterID back to 0, which steps 18 to 21 inherit.
    /// </summary>
    protected void TextAction17()
    {
        storyTextSystemValue.faceImageCharacterID = 0;
        storyTextSystemValue.faceImageID = 14;
        storyTextSystemValue.nameID = 16;
        storyTextSystemValue.textID = 16;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction18);
    }

    protected void TextAction18()
    {
        storyTextSystemValue.faceImageID = 15;
        storyTextSystemValue.nameID = 17;
        storyTextSystemValue.textID = 17;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction19);
    }

    protected void TextAction19()
    {
        storyTextSystemValue.faceImageID = 7;
        storyTextSystemValue.nameID = 18;
        storyTextSystemValue.textID = 18;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction20);
    }

    protected void TextAction20()
    {
        storyTextSystemValue.faceImageID = 14;
        storyTextSystemValue.nameID = 19;
        storyTextSystemValue.textID = 19;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction21);
    }

    protected void TextAction21()
    {
        storyTextSystemValue.faceImageID = 7;
        storyTextSystemValue.nameID = 20;
        storyTextSystemValue.textID = 20;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction22);
    }

    /// <summary>
    /// Last use of faceImageCharacterID 1, for one line (textID 21); step 23 returns to 0.
    /// </summary>
    protected void TextAction22()
    {
        storyTextSystemValue.faceImageCharacterID = 1;
        storyTextSystemValue.faceImageID = 16;
        storyTextSystemValue.nameID = 21;
        storyTextSystemValue.textID = 21;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction23);
    }

    protected void TextAction23()
    {
        storyTextSystemValue.faceImageCharacterID = 0;
        storyTextSystemValue.faceImageID = 1;
        storyTextSystemValue.nameID = 22;
        storyTextSystemValue.textID = 22;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction24);
    }

    /// <summary>
    /// Steps 24 to 27 set only faceImageID, nameID and textID, so they inherit faceImageCharacterID
    /// 0 from step 23 and every other field from step 1.
    /// </summary>
    protected void TextAction24()
    {
        storyTextSystemValue.faceImageID = 0;
        storyTextSystemValue.nameID = 23;
        storyTextSystemValue.textID = 23;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction25);
    }

    protected void TextAction25()
    {
        storyTextSystemValue.faceImageID = 6;
        storyTextSystemValue.nameID = 24;
        storyTextSystemValue.textID = 24;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction26);
    }

    protected void TextAction26()
    {
        storyTextSystemValue.faceImageID = 0;
        storyTextSystemValue.nameID = 25;
        storyTextSystemValue.textID = 25;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction27);
    }

    protected void TextAction27()
    {
        storyTextSystemValue.faceImageID = 15;
        storyTextSystemValue.nameID = 26;
        storyTextSystemValue.textID = 26;

        SetStoryTextSystemValue();
        // Null ends the chain after textID 26, the 27th line; no further step is queued.
        Singleton<StoryTextSystem>.Instance.SetReadyText(null);
    }
    #endregion

}
