/*
 * Maps a mission and a one-based line number to one scripted line of conversation between the
 * diver and Buddy, returned as an immutable DialogObj that holds the speaker, the face to show and
 * the text. The lookup is a two-level switch. The mission picks a table, and dialogNum picks a
 * line within it. Any number outside a table's cases yields an empty Diver entry with the NULL
 * face, which marks the end of that table. The speaker is never passed directly; it follows from
 * which emotion enum the chosen DialogObj constructor receives. Two lines pick part of their text
 * at random on each call, and many lines embed Unity rich-text color tags inside the string
 * itself.
 */
using UnityEngine;

/// <summary>
/// Stateless holder: the dialog lives only in string literals and enum tags inside the switch.
/// Calls are independent of each other except for the two random picks, which draw from
/// UtilityManager.rand.
/// </summary>
public static class StoryDialogContent
{
    /// <summary>
    /// Resolves a line by switching on the mission, then on dialogNum, and returns straight out of
    /// the inner switch. Every inner section ends in a return, so control never runs from one
    /// mission's block into the next. Numbers start at 1, so zero, negatives and anything past a
    /// mission's last case all reach the inner default. For example, (MissionCentauri10, 4) is past
    /// that mission's three lines and returns the empty Diver entry.
    /// </summary>
    public static DialogObj ReturnMissionText(MissionName missionNum, int dialogNum)
    {
        // The mission labels below group one table each. The #region and #endregion directives
        // between them only fold code in the editor and have no effect on which case matches.
        switch (missionNum)
        {
            // The outer default shares its section with MissionCentauri1. Any MissionName value
            // that no case names, such as one cast from an integer that matches no member, gets
            // the first mission's dialog instead of an empty entry.
            default:
            case MissionName.MissionCentauri1:
                #region Mission1

                // Lines are numbered consecutively from 1. A gap in the numbering would return the
                // empty entry in the middle of a conversation, just as the number after the last
                // case does. This table has cases 1 to 7, so dialogNum 8 comes back empty.
                switch (dialogNum)
                {
                    // Sits before the numbered cases but is still taken only when no case matches,
                    // because label order has no effect in a C# switch. The entry has
                    // Speaker.Diver, both faces NULL and an empty string. It differs from
                    // default(DialogObj) only in that its text is empty instead of null.
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Alright! We took the first leap and I’m all fired up! Let’s do this!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Woah, now. Careful, this chasm is full of bats.");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "For real? Lame bats are killing my flow.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Annoyed, "I warned you that this is a bad idea for your organics...");
                    case 5:
                        return new DialogObj(DiverEmotions.Wink, "Says the robot with no sense of thrill. Let’s show these bats who’s boss!");
                    case 6:
                        // The input hint is wrapped in a rich-text color tag. The tag characters
                        // are part of dialogText, so any code that measures, slices or types out
                        // the string character by character counts them as well.
                        return new DialogObj(BuddyEmotions.Normal, "Try dashing down as an attack into a couple of ‘em by <color=#d50000>pressing S or down</color> right infront of them!");
                    case 7:
                        return new DialogObj(DiverEmotions.Grin, "That sounds painful... For them! Let’s do this!");
                }
            #endregion
            // Six lines, cases 1 to 6, starting with the diver. Cases 4 and 5 are both Buddy
            // lines, so consecutive entries need not alternate speakers. The speaker of each line
            // comes only from the enum type handed to the constructor. dialogNum 7 returns the
            // empty entry.
            case MissionName.MissionCentauri2:
                #region Mission2

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Annoyed, "Wowza! Gotta admit I got freaked out by the speed there!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Not surprising really. Your eye’s framerate is awful.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Coming from the high-end AI with a monthly upgrade in the contract.");
                    case 4:
                        // The control hint sits inside a color tag in the middle of the sentence.
                        // The closing tag must follow the highlighted words, or the rest of the
                        // line would take the same color.
                        return new DialogObj(BuddyEmotions.Annoyed, "Fair enough. You can <color=#d50000>press W or up</color> to brake and slow down. You're invincible during it too!");
                    case 5:
                        return new DialogObj(BuddyEmotions.Normal, "Which means you can brake evade through enemies or incoming hazards like these falling boulders.");
                    case 6:
                        return new DialogObj(DiverEmotions.Grin, "Rad!");
                }

            #endregion
            // Six lines, with the lane-change hint of case 4 inside a color tag. Cases 4 and 5 are
            // two Buddy entries in a row, built with Normal and then Surprised faces. dialogNum 7
            // or higher returns the empty Diver entry.
            case MissionName.MissionCentauri3:
                #region Mission3

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Alright! I got this, time to turn this dive up a notch!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Annoyed, "There's still something you should know about.");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "Really?! Like what?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "You gotta make sure to <color=#d50000>Press A/D or Left/Right</color> to move a lane and nab any glowing Star Stuff you see.");
                    case 5:
                        return new DialogObj(BuddyEmotions.Surprised, "It fills up your health meter, gives you some cash and is worth more the faster you go!");
                    case 6:
                        return new DialogObj(DiverEmotions.Scream, "Faster?! Now we’re talkin! Just try to keep up bud!");
                }
            #endregion
            // Five lines that alternate strictly, diver first, so the diver speaks cases 1, 3 and
            // 5. Only case 3 carries markup. dialogNum 6 ends the table with the empty entry.
            case MissionName.MissionCentauri4:
                #region Mission4

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "This is awesome! Time to break my speed record!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "You do know there’s a terminal velocity to your diving, right?");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "Duh! But I got rocket boots, see? I <color=#d50000>press S or down</color> and I speed up!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Sad, "Just make sure to collect star stuff to heal up quicker if you’re hurting, alright?");
                    case 5:
                        return new DialogObj(DiverEmotions.Smile, "Daw, are you worried about me Buddy? What a cute lil’ robot, yes YOU are!");
                }
            #endregion
            // Six lines. Case 3 wraps two words in a color tag mid-sentence, and cases 4 and 5 are
            // consecutive Buddy lines. The diver closes the exchange at case 6, and 7 returns
            // empty.
            case MissionName.MissionCentauri5:
                #region Mission5

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Yahooooo! Weeeee!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Well, your throttle seems to be working, why don’t we try the rest of your systems?");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "I detect a 95% level of sass in this robot. <color=#d50000>Beep boop</color>.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Annoyed, "Stop that. These caverns go deep, and you’ll need discretion to survive.");
                    case 5:
                        return new DialogObj(BuddyEmotions.Normal, "Let’s see how far you can make it.");
                    case 6:
                        return new DialogObj(DiverEmotions.Grin, "Don’t have to ask me twice!");
                }
            #endregion
            // Five alternating lines, diver first and last. Buddy's Groan face exists only in
            // BuddyEmotions, so giving one of these lines to the other speaker means changing both
            // the enum type and the member to one that type has.
            case MissionName.MissionCentauri6:
                #region Mission6

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "How about we make this interesting with a little wager?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "I’d rather not, as your digital accountant, consultant and... Friend.");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "Aw, c’mon! I bet that I can hug that wall for 30 seconds no problem!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, " I’ll ready the emergency teleporter.");
                    case 5:
                        return new DialogObj(DiverEmotions.Awkward, "Not the worst idea...");
                }
            #endregion
            // Five lines. Cases 2 and 3 are both Buddy, and case 3 highlights the brake-to-shoot
            // rule inside a color tag. dialogNum 6 returns the empty entry.
            case MissionName.MissionCentauri7:
                #region Mission7

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Woah, nice hat! You look awesome buddy!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "The shop is having a promotion and sent us a new mod to try out!");
                    case 3:
                        return new DialogObj(BuddyEmotions.Normal, "I now <color=#d50000>shoot bullets every time you brake</color>, but dashing down is no longer an attack.");
                    case 4:
                        return new DialogObj(DiverEmotions.Grin, "Radical! Time to blow up some bats! Do we keep this mod?");
                    case 5:
                        return new DialogObj(BuddyEmotions.Normal, "Nah, just a test drive. We’d have to buy it in the shop and equip it in the stash for anything outside of this dive.");
                }
            #endregion
            // Four lines, and unlike most tables the first one is a Buddy line, built with the
            // Surprised face. Speakers then alternate, so the diver speaks cases 2 and 4.
            // dialogNum 5 is past the end.
            case MissionName.MissionCentauri8:
                #region Mission8

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(BuddyEmotions.Surprised, "WARNING: New biome detected!");
                    case 2:
                        return new DialogObj(DiverEmotions.Shock, "Wha? There are different types of fauna and wildlife this far down?!");
                    case 3:
                        return new DialogObj(BuddyEmotions.Surprised, "Looks like it. Organic matter is fascinating that way.");
                    case 4:
                        return new DialogObj(DiverEmotions.Grin, "Hehe, hopefully I’ll find something that can keep up!");
                }
            #endregion
            // Five alternating lines, diver first. In case 4 the whole warning after the first two
            // words is inside one color tag, built with Buddy's Crazy face. dialogNum 6 returns
            // empty.
            case MissionName.MissionCentauri9:
                #region Mission9

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Annoyed, "Whoo, boy, this is unexpected!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Is it? There was a high chance we’d hit underground volcanic activity.");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "How about you warn me about that next time?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Crazy, "Sure thing. <color=#d50000>WARNING: DANGEROUS HEAT LEVELS DETECTED!</color>");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "You don’t say?!");
                }

            #endregion
            // Only three lines: diver, Buddy, diver. (MissionCentauri10, 3) is the last real
            // entry, and (MissionCentauri10, 4) already returns the empty Diver entry with the
            // NULL face.
            case MissionName.MissionCentauri10:
                #region Mission10

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "Oh man, gross! These flying rats are right on my tail!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Groan, "I know right? You squishy organics are the worst.");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "Not what I was going for! Now let’s see if we can lose these creeps.");
                }

            #endregion
            // Five alternating lines without markup, diver first and last. Buddy uses Sad and then
            // Groan, and the diver finishes with Grin at case 5. dialogNum 6 is empty.
            case MissionName.MissionCentauri11:
                #region Mission11

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Smile, "Dunno why, but these bats are growing on me.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "Sounds like the isolation is starting to sink in.");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "I dunno, they’re just so silent, and non-sassy.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "Subtle.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Come my batty horde, let us ride!");
                }

            #endregion
            // Five alternating lines. The diver speaks cases 1, 3 and 5, and both 3 and 5 use the
            // Scream face. Buddy's two lines use Annoyed and Groan. There is no markup, and
            // dialogNum 6 returns empty.
            case MissionName.MissionCentauri12:
                #region Mission12

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Annoyed, "Ow, ow ow! Worst bat army ever!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Annoyed, "Well that didn’t last long.");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "Buddy, set course for the main battalion!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "You’re falling, the only way we can go is down...");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "Taste my vengeance you furry traitors!");
                }

            #endregion
            // Five alternating lines. In case 4, only the leading token is inside a color tag, and
            // plain text follows the closing tag. Buddy uses Crazy for both of its lines, cases 2
            // and 4.
            case MissionName.MissionCentauri13:
                #region Mission13


                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "I know I wanted a thrill of a lifetime but this might be overkill.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Crazy, "Even my wires are starting to burn up, I’m overheating here!");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "We got this buddy! You and me, let’s outrace the lava!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Crazy, "<color=#078a00>01100110 01110101 01100011 01101011</color>! Excuse my language.");
                    case 5:
                        return new DialogObj(DiverEmotions.Shock, "You can translate that once we’re not on fire!");
                }
            #endregion
            // Five alternating lines, diver first and last, with no markup. Buddy answers with
            // Surprised and then Groan. dialogNum 6 falls to the default.
            case MissionName.MissionCentauri14:
                #region Mission14

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Ready for another bet?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Absolutely not. Maybe I should scan for brain damage...");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "Nonsense! I’m fine, I just wanna spice things up! I’m made of tough stuff!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "On the contrary, your organics are so incredibly squishy.");
                    case 5:
                        return new DialogObj(DiverEmotions.Smile, "Hehe, squishy. That word sounds silly. Stop worrying! You ready? Banzaiiii!");
                }
            #endregion
            // Three lines: diver, Buddy, diver. The Buddy entry is one of the longer strings, with
            // no tags, so its length as displayed equals its length in characters. dialogNum 4 is
            // empty.
            case MissionName.MissionCentauri15:
                #region Mission15

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Hey! Another shop promotion, what mod did we get this time?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Our three speed levels are now way faster! Considering your weak, organic reflexes, I’m concerned about this -upgrade-.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Have some faith in me, will ya? Let’s see if we can break that sound barrier!");
                }
            #endregion
            // Five alternating lines without markup. The diver's faces run Grin, Sad, Scream, and
            // Buddy uses Normal and then Surprised. dialogNum 6 returns the empty entry.
            case MissionName.MissionCentauri16:
                #region Mission16

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Finally, another incoming biome! Anything’s better than this!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Seems like the next biome is teeming with life as well.");
                    case 3:
                        return new DialogObj(DiverEmotions.Sad, "Like... Cute lil’ bears & underground rabbits, right?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "Scanners indicate many legs... for hugging!");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "Oh c’mon!!!");
                }

            #endregion
            // Seven lines with two Buddy pairs: cases 2–3 and cases 5–6 each hold two consecutive
            // Buddy entries. The diver speaks cases 1, 4 and 7. dialogNum 8 is past the end.
            case MissionName.MissionCentauri17:
                #region Mission17

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "...");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "You’re abnormally quiet...");
                    case 3:
                        return new DialogObj(BuddyEmotions.Crazy, "Usually you’re all -fired up- here and -bring it on- there. What’s up?");
                    case 4:
                        return new DialogObj(DiverEmotions.Sad, "I didn’t sign up for creepy crawlies when I planned this dive!");
                    case 5:
                        return new DialogObj(BuddyEmotions.Annoyed, "I’m not a fan either, the webbing is messing with my circuits.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Surprised, "I’d recommend testing how their webs handle a boost attack!");
                    case 7:
                        return new DialogObj(DiverEmotions.Grin, "NOW we’re talking!");
                }
            #endregion
            // Six strictly alternating lines. The diver opens, and Buddy closes at case 6 with the
            // Groan face. dialogNum 7 returns the empty Diver entry.
            case MissionName.MissionCentauri18:
                #region Mission18

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "It’s getting tight down here buddy! Any suggestions?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Cracking a few of those eggs should help.");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "Don’t think about omelette, don’t think about omelette...");
                    case 4:
                        return new DialogObj(BuddyEmotions.Sad, "Careful of their bounce though.");
                    case 5:
                        return new DialogObj(DiverEmotions.Shock, "Since when are eggs bouncy?!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Groan, "Since now.");
                }
            #endregion
            // Five alternating lines, diver first, with no rich text. Case 4 is a Buddy line with
            // Groan, between diver lines using Wink and Grin. dialogNum 6 is empty.
            case MissionName.MissionCentauri19:
                #region Mission19

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "You seeing this? This is absolutely insane!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "I have to admit, I didn’t expect these spiders to jump from wall to wall.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Daw! They even smash against the opposite wall. I can’t believe I’m saying this but..?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "You kind of find them adorable.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Yeah! I mean, look at’em, their gosh darn parkour artists! Weeeh, hahaha!");
                }
            #endregion
            // Five alternating lines. Cases 2 and 4 are consecutive Buddy turns split by a short
            // diver interjection at case 3, and both use the Normal face. dialogNum 6 returns
            // empty.
            case MissionName.MissionCentauri20:
                #region Mission20

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Why are there rocks falling from above? Where are they all coming from!?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "I’d fly up and check but I’d rather stay near you...");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "Aww!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "...to ensure you don’t die a horrible death. Let’s crush these incoming boulders.");
                    case 5:
                        return new DialogObj(DiverEmotions.Annoyed, "Oh.");
                }
            #endregion
            // Seven alternating lines, diver first and last. Buddy speaks cases 2, 4 and 6, with
            // Normal and then Surprised twice. dialogNum 8 returns the empty entry.
            case MissionName.MissionCentauri21:
                #region Mission21

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "Happy thoughts... Spiderless thoughts...");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Do you want me to play you ItsyBitsy.mp3?");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "What?! No! T-That’d be childish...");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "-The itsy-bitsy spider, climbed up the water spout.-");
                    case 5:
                        return new DialogObj(DiverEmotions.Shock, "GASP!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Surprised, "-Down came the rain and washed the spider out.-");
                    case 7:
                        return new DialogObj(DiverEmotions.Grin, "Hehe, stupid spider got what he deserves!");
                }
            #endregion
            // Five lines where cases 3 and 4 are both Diver entries. Case 4 uses
            // DiverEmotions.Annoyed, one of the two face names that also exists in BuddyEmotions
            // as a separate member. dialogNum 6 is empty.
            case MissionName.MissionCentauri22:
                #region Mission22

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Guess what time it is.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Groan, "Time for an insane bet? Your organics seems to be craving adrenaline.");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "Well, duh! The thrill of the dive is all I ever need!");
                    case 4:
                        return new DialogObj(DiverEmotions.Annoyed, "That and maybe breaking the record for evading through these pests.");
                    case 5:
                        return new DialogObj(BuddyEmotions.Normal, "Readying the emergency teleporter. In your own words: -Let's do this!-");
                }

                #endregion
            // Five alternating lines without tags, diver first and last. The diver uses Scream at
            // cases 1 and 5, and Buddy uses Surprised and Groan. dialogNum 6 falls to the default.
            case MissionName.MissionCentauri23:
                #region Mission23

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Yahoo! Another shop promotion, I love these free samples! What’s it this time?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "I'm magnetic now and attract star stuff! But it won't restore our health anymore.");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "No way! We'll be able to collect so much cash, we'll be rich!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "I guess we'll just ignore the dangerous -no health- part...");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "You bet! Weehehehe! Let's do this!");
                }

                #endregion
            // Seven alternating lines. Buddy speaks cases 2, 4 and 6, and the diver ends at case 7
            // with Scream. dialogNum 8 returns the empty entry.
            case MissionName.MissionCentauri24:
                #region Mission24

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Smile, "You know, spider’s aren’t so bad after being around ‘em.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Ah great! That’s good timing.");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "For what? Are your sensors picking up something?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Just another spider... a slightly larger spider.");
                    case 5:
                        return new DialogObj(DiverEmotions.Sad, "Slightly being?");
                    case 6:
                        return new DialogObj(BuddyEmotions.Sad, "It could eat the ship.");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "AWWW COME ON!");
                }
            #endregion
            // Three lines, the last Centauri table. The next case, MissionCalypso1, sits in a
            // region labelled Mission26, because the region labels keep counting across planets
            // while the enum names restart at 1.
            case MissionName.MissionCentauri25:
                #region Mission25

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "I can’t believe we actually beat the spider queen! That was AWESOME!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Crazy, "I have to admit, that is going in a special partition of my memory card.");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "One more time! One epic dive through all of it before we fly to the next planet!");
                } 

                #endregion
            // Six lines. Cases 3 and 4 are consecutive Diver entries with Wink and then Scream
            // faces. Buddy speaks at 2 and 5, and the diver ends at 6. dialogNum 7 is empty.
            case MissionName.MissionCalypso1:
                #region Mission26

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Hihi... Ghihihihi! Hahahaha!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "What are you so giddy about?");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Oh, I dunno... Maybe because this planet is a tropical paradise!");
                    case 4:
                        return new DialogObj(DiverEmotions.Scream, "I don’t know what I wanna do first! Maybe I’ll surf? Or go on a hike? Build a sand castle?!");
                    case 5:
                        return new DialogObj(BuddyEmotions.Groan, "Maybe, or you know... We could just dive chasms?");
                    case 6:
                        return new DialogObj(DiverEmotions.Smile, "You know me too well! Let’s do this!");
                }
            #endregion
            // Six alternating lines. In Buddy's closing line, case 6, the first sentence is
            // entirely inside a color tag and a plain sentence follows. dialogNum 7 returns the
            // empty entry.
            case MissionName.MissionCalypso2:
                #region Mission27

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Annoyed, "I can’t believe I’m saying this but... I miss the bats. These seagulls are...");
                    case 2:
                        return new DialogObj(BuddyEmotions.Annoyed, "Repulsively loud. I’m measuring their screeches at about 100 decibels.");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "What was that? Anyway, I was gonna say they’re super loud. Can’t hear a thing.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "They don't seem to handle water well, how about we bait them into it?");
                    case 5:
                        return new DialogObj(DiverEmotions.Annoyed, "Huh? You gotta speak up.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Annoyed, "<color=#d50000>LEAD THE BIRDS INTO WATER AS PUNISHMENT!</color> Organic ears stink.");
                }
            #endregion
            // Eight alternating lines, the most markup in one table. Color tags appear in cases 3,
            // 5, 7 and 8, and in case 5 a tag starts in the middle of a word. Rich text adds no
            // spacing around tags, so that word still renders unbroken. dialogNum 9 is empty.
            case MissionName.MissionCalypso3:
                #region Mission28

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Buddy! Buuuuuddy!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "What?");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "This is quite the <color=#0047b1>FISHY</color> situation we’re finding ourselves in.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "...");
                    case 5:
                        return new DialogObj(DiverEmotions.Smile, "<color=#0047b1>WATER</color> we gonna do a<color=#0047b1>BOAT</color> it?");
                    case 6:
                        return new DialogObj(BuddyEmotions.Annoyed, "Stop that.");
                    case 7:
                        return new DialogObj(DiverEmotions.Wink, "<color=#0047b1>REEL</color> talk, I say we should <color=#0047b1>SEAS</color> the day and beat up some fish! Agreed?");
                    case 8:
                        return new DialogObj(BuddyEmotions.Sad, "Sigh... I have no idea what you are... <color=#0047b1>docking</color>... about.");
                }
            #endregion
            // Six alternating lines. Cases 1 and 3 each put single words inside color tags, and
            // case 1 has two separate tag pairs. Every tag pair is closed within its own string.
            // dialogNum 7 returns the empty entry.
            case MissionName.MissionCalypso4:
                #region Mission29

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Wink, "<color=#0047b1>TARN</color> it! Buddy, don’t play <color=#0047b1>KOI</color> with me!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Annoyed, "If you don’t stop I’ll self destruct.");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "Daw! You’re no fun at all, stop being so <color=#0047b1>crab</color>...");
                    case 4:
                        return new DialogObj(BuddyEmotions.Crazy, "BOOTING SELF DESTRUCT SEQUENCE! 3... 2...");
                    case 5:
                        return new DialogObj(DiverEmotions.Shock, "OKAY! Okay. I’ll stop... You don’t really have a self destruct feature, do you?");
                    case 6:
                        return new DialogObj(BuddyEmotions.Annoyed, "Wouldn’t you like to know.");
                }
            #endregion
            // Seven alternating lines. Case 4, a Buddy line, is the first of the two entries whose
            // text is assembled at call time from a random pick. Every other case returns a fixed
            // literal.
            case MissionName.MissionCalypso5:
                #region Mission30

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "Lame-O...");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "Don’t give me that. Here, I’ll make it up to you.");
                    case 3:
                        return new DialogObj(DiverEmotions.Annoyed, "What are you doing?");
                    case 4:
                        // The title list is a local array rebuilt each time a call reaches case 4,
                        // so editing it affects only this line. The entries carry no closing
                        // punctuation because the surrounding sentence supplies it.
                        string[] chickenJokes = { "Brocky XVI - The Punchening", "Magic Rocky XXL", "Jurassic Galaxy", "Amelie VS Godzilla - Foe pas", "Midlife Crisis Mutant Ninja Turtles", "Kindergarten of Rock", "Lord of the Blings", "The Good, the Bad, the Ugly, the Gorgeous, the Average, the Nice Guy & the Fabolous", "The Matrix V - Holiday Resort", "King Kong's: The Notebook", "Disney's Brokeback Space Mountain" };
                        // Next receives 0 and the array length, and its result indexes the array
                        // directly, so an empty list would leave no valid index. Each call draws
                        // again, so two requests for this same case can return different titles.
                        string movie = chickenJokes[UtilityManager.rand.Next(0, chickenJokes.Length)];
                        // If the pick is "Jurassic Galaxy", the text becomes Downloading
                        // <color=#d50000>Jurassic Galaxy</color> for later tonight. Only the title
                        // takes the tag's color.
                        return new DialogObj(BuddyEmotions.Normal, "Downloading <color=#d50000>" + movie + "</color> for later tonight.");
                    case 5:
                        return new DialogObj(DiverEmotions.Smile, "Aw, maaan and I wanted to stay mad at you for a little longer.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Surprised, "I’ll even have a bet with you. I bet you can’t kill those shrimps mid jump.");
                    case 7:
                        return new DialogObj(DiverEmotions.Grin, "Ha, fine! Now I’m fired up! Let’s do this!");
                }
            #endregion
            // Six alternating lines without markup, diver first, with Buddy closing at case 6 with
            // Groan. dialogNum 7 returns the empty Diver entry.
            case MissionName.MissionCalypso6:
                #region Mission31

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Yikes! The pressure of these water geysers is no joke!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "And those seagulls are quite insistent as well.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Tell me about it, should I hug the wall and hope they hit those geysers?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "We can certainly try, but be careful not to hit the wall instead.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Ha! Puh-lease, I'm an expert at wing suit diving now!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Groan, "Uh-huh.");
                }
            #endregion
            // Five alternating lines. Case 1 is a diver line whose main text sits inside one color
            // tag with a short plain suffix after it. Case 4 is a Buddy line that is colored from
            // start to end. dialogNum 6 is empty.
            case MissionName.MissionCalypso7:
                #region Mission32

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "<color=#d50000>Your helping hand, to make a stand? Buddy Mods beat the odds! It’s the Aaaaastro Shop!</color> (tm)");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "Stop singing their slogan, you corporate sell out.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Gotta tune that hipster setting of yours! What promotion did we nab this time?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "<color=#d50000>Dashing down does damage on adjacent lanes but we only have 2 dash meters.</color>");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Who cares about that, that sounds epicly devastating! Let’s do this!");
                }
            #endregion
            // Five alternating lines, diver first and last, with no tags. Buddy's faces are Normal
            // and then Sad. dialogNum 6 falls to the default.
            case MissionName.MissionCalypso8:
                #region Mission33

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Looks like this planet also has its fair share of underground biomes!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Correct, seems like there’s a coral reef teeming with life ahead of us.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Man! This makes me crave some fresh sushi!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Sad, "Not really into eating due to my lack of organs and all.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "You don’t say?");
                }
            #endregion
            // Five alternating lines without markup. The diver speaks cases 1, 3 and 5 with Shock,
            // Scream and Wink. dialogNum 6 returns the empty entry.
            case MissionName.MissionCalypso9:
                #region Mission34

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Woah! You’re seeing this? This is...");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Eels digging themselves through the wall. What an odd behavior.");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "Odd? You mean radical! They’re tunneling and shooting sparks at us like champs!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "These -champs- are aiming straight at us.");
                    case 5:
                        return new DialogObj(DiverEmotions.Wink, "Heh, time to show them the new queen of the reef!");
                }
            #endregion
            // Five alternating lines, diver first and last. Buddy speaks cases 2 and 4 with Normal
            // and then Surprised faces. There is no markup, and dialogNum 6 is empty.
            case MissionName.MissionCalypso10:
                #region Mission35
                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Woah, these shrimp are not playing around! What kind of shrimp shoots electric bolts?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Calypso’s kind, clearly. Watch their movement carefully, they might reveal openings.");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "Umm, alright Sensei.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "I wouldn’t mind that as a permanent title.");
                    case 5:
                        return new DialogObj(DiverEmotions.Wink, "Not gonna happen big guy.");
                }
            #endregion
            // Six lines where cases 2 and 3 are consecutive Buddy entries, Sad and then Crazy. The
            // diver speaks cases 1, 4 and 6. dialogNum 7 returns the empty entry.
            case MissionName.MissionCalypso11:
                #region Mission36

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Woah, WOAH, WOAAAAH!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "There aren’t many things out there that surprise me.");
                    case 3:
                        return new DialogObj(BuddyEmotions.Crazy, "The concept of self... Dividing by zero, dreaming of electric sheep and... This whale.");
                    case 4:
                        return new DialogObj(DiverEmotions.Awkward, "How did it even fit in here? What’s it doing? It’s... Hyperventilating?!");
                    case 5:
                        return new DialogObj(BuddyEmotions.Surprised, "It appears to be as uncomfortable with the situation as you are.");
                    case 6:
                        return new DialogObj(DiverEmotions.Scream, "I guess that’s some consolation...  C'mon, we’ll get through this together ya great beluga!");
                }
            #endregion
            // Seven alternating lines without tags. The diver uses Scream twice, at cases 5 and 7.
            // Buddy's entries run Normal, Groan, Annoyed. dialogNum 8 is past the end.
            case MissionName.MissionCalypso12:
                #region Mission37

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Smile, "That swarm of jellyfish is beautiful!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Sure is, and scans indicate they’re-");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "Ooooh, squishy.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "Bouncy, yes. And super charged. A boost should sap some of their charge.");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "Hehe... Haha...");
                    case 6:
                        return new DialogObj(BuddyEmotions.Annoyed, "Oh no... I know that look.");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "HERE WE GOOO!");
                }
            #endregion
            // Three lines: diver, Buddy, diver. (MissionCalypso13, 3) is the last real entry, and
            // 4 returns the empty Diver entry.
            case MissionName.MissionCalypso13:
                #region Mission38

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Man, this planet has got me PUMPED UP!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "It certainly isn’t lacking in challenge, huh?");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "Are you kidding me? This place is a tropical paradise AND speed junkie’s dream!");
                }
            #endregion
            // Six lines where cases 4 and 5 are consecutive Buddy entries, Normal and then
            // Surprised. The diver answers at case 6. dialogNum 7 is empty.
            case MissionName.MissionCalypso14:
                #region Mission39

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Smile, "Time for another bet! Got any ideas Buddy?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Groan, "If you insist: Dive with no helmet on?");
                    case 3:
                        return new DialogObj(DiverEmotions.Annoyed, "What? There’s barely any oxygen down here you crazy tincan!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Oh right, organics and all that. Hmmm... ");
                    case 5:
                        return new DialogObj(BuddyEmotions.Surprised, "How about never returning to speed 1? Need to be careful of the water slowing you down.");
                    case 6:
                        return new DialogObj(DiverEmotions.Grin, "Ha! Now THAT’S a challenge! Shouldn’t be a problem with some Boost swan dives.");
                }
            #endregion
            // Six alternating lines. Case 6 uses a named color, red, instead of the hex values
            // used elsewhere; Unity rich text accepts either form inside the color tag. dialogNum
            // 7 returns the empty entry.
            case MissionName.MissionCalypso15:
                #region Mission40

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Yay! Another shop promotion, I can’t wait to try it. What do we get to test?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "We have an extra health and dash meter.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "What?! That’s amazing!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Sad, "But... I can’t display the computer interface anymore.");
                    case 5:
                        return new DialogObj(DiverEmotions.Awkward, "So I have all these extra bonuses that... I can’t... See...");
                    case 6:
                        return new DialogObj(BuddyEmotions.Surprised, "Hey, you wanted a challenge. <color=red>Rely and listen to the audio cues from the interface instead.</color>");
                }
            #endregion
            // Three lines: diver, Buddy, diver, with no markup. dialogNum 4 already returns the
            // empty Diver entry.
            case MissionName.MissionCalypso16:
                #region Mission41

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Buddy, talk to me, it’s looking awfully dark down there!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Looks like we’re reaching the deep part of ocean. I’ll activate the pressure shield.");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "Good idea! Turn on the flashlight as well! Here we go!");
                }
            #endregion
            // Seven alternating lines. Only the diver's closing line, case 7, is colored, and it
            // is colored from start to end. dialogNum 8 is past the end.
            case MissionName.MissionCalypso17:
                #region Mission42

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "That’s a lot of eels! Just look at them! They’re everywhere!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Crazy, "Seems like we invaded their home. Better not annoy them further.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Yikes, alright. I can feel the pressure rising.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "Really? I thought I activated the pressure shield...");
                    case 5:
                        return new DialogObj(DiverEmotions.Smile, "I was talking about the intense atmosphere you dork.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Normal, "But the sensors indicate...");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "<color=#d50000>A METAPHOR BUDDY, METAPHOR!</color>");
                }
            #endregion
            // Seven alternating lines. In case 4, a single word of Buddy's question sits inside a
            // color tag. dialogNum 8 returns the empty entry.
            case MissionName.MissionCalypso18:
                #region Mission43

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Annoyed, "Yeah... I’m done playing the pacifist here, these guys are driving me insane!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "...");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "What?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "You didn’t say <color=#0047b1>DIVING</color> me insane, did you?");
                    case 5:
                        return new DialogObj(DiverEmotions.Awkward, "Well, now I wish I had...");
                    case 6:
                        return new DialogObj(BuddyEmotions.Groan, "Your stupid word plays are rubbing off on me.");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "Look, Buddy, that's GREAT! But now’s not the time! Let’s make some sushi!");
                }
            #endregion
            // Eight alternating lines with Buddy last. The instruction in case 8 is highlighted by
            // a color tag in mid-sentence. dialogNum 9 is empty.
            case MissionName.MissionCalypso19:
                #region Mission44

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "Ow... I’ve got a pretty nasty headache. Buddy, what’s the status?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Let me scan your organics... Uh-oh.");
                    case 3:
                        return new DialogObj(DiverEmotions.Annoyed, "Uh-oh what? Uh-oh isn’t good, what is it?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Sad, "Further up, the pressure was like a hug from an adorable teddy bear.");
                    case 5:
                        return new DialogObj(DiverEmotions.Awkward, "Uh-huh...");
                    case 6:
                        return new DialogObj(BuddyEmotions.Crazy, "Well now it’s closer to a hug from a huge, evil space bear.");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "I don’t wanna be squashed by gigantic pressure bears! What do I do?!");
                    case 8:
                        return new DialogObj(BuddyEmotions.Normal, "I’ll increase the pressure shield, but I need you to <color=#d50000>move left or right constantly</color>. Hang in there!");
                }
            #endregion
            // Five alternating lines without tags. The diver uses Shock at cases 1 and 3 and
            // Scream at 5. dialogNum 6 falls to the default.
            case MissionName.MissionCalypso20:
                #region Mission45

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Oh man! Just when my headache is better, the stupid whale decides to check back in!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "And the wildlife isn’t giving us a break either while I maintain your pressure levels.");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "AND it’s super dark in here. This is intense!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Want me to teleport you out of here?");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "Are you kidding me? THIS IS FINALLY GETTING AWESOME! Wooh! Let’s do this!");
                }
            #endregion
            // Five alternating lines. Cases 2, 4 and 5 share one color value for their sung parts;
            // case 2 colors only its last sentence, while 4 and 5 color most or all of the line.
            // dialogNum 6 is empty.
            case MissionName.MissionCalypso21:
                #region Mission46

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Feels good showing these creatures who’s the boss around here.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Agreed. We’ve got no boss, we are free. <color=#e3b000>There are no strings on me</color>.");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "Um, creepy much? Stop quoting Pinocchio, you weirdo!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Crazy, "<color=#e3b000>I've got no strings! To hold me down! La la la! There are no strings on me!</color>");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "Fine, Ill sing along... <color=#e3b000>Hi-ho the me-ri-o! That's the only way to be!</color>");
                }
            #endregion
            // Five alternating lines without markup, diver first and last with Grin at both ends.
            // Buddy uses Normal and then Sad. dialogNum 6 returns the empty entry.
            case MissionName.MissionCalypso22:
                #region Mission47

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "I got the biome down pat, time for another challenge! You ready for this?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Me being ready likely doesn’t make much of a difference.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "C’mon, you secretly like them. Admit it! Just like you enjoy my quirks!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Sad, "...I admit it, it can be amusing...ish.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Ha! I knew it! You’ve got a heart of steel and love the thrill just like I do! Let’s do this!");
                }
            #endregion
            // Six alternating lines. Every Buddy entry, cases 2, 4 and 6, uses the Crazy face and
            // is fully wrapped in one color tag. dialogNum 7 is empty.
            case MissionName.MissionCalypso23:
                #region Mission48

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Woah! Buddy, what happened? You look... Intense.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Crazy, "<color=#d50000>IT’S THE OVERDRIVE MOD THANKS TO THE NEWEST SHOP PROMOTIONS!!!</color>");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "Stop screaming! Also, not to alarm you or anything but you’re kind of... Melting.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Crazy, "<color=#d50000>THIS MOD’S GREAT WE’LL BE FULL SPEED ATTACKING NON STOP!!!</color>");
                    case 5:
                        return new DialogObj(DiverEmotions.Awkward, "My poor ears... And let me guess, there’s no way we can slow down with this crazy mod.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Crazy, "<color=#d50000>CORRECT LET’S BEGIN I CAN’T WAIT TO GO I NEED TO RELEASE THIS ENERGY!!!</color>");
                }
            #endregion
            // Six alternating lines, with Buddy closing at case 6 with Groan. There is no rich
            // text. dialogNum 7 returns the empty Diver entry.
            case MissionName.MissionCalypso24:
                #region Mission49

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "WHAT IS THAT?!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "Remember how you said the spider queen was the biggest creature you ever saw?");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "Yeah! This monster makes her look puny! Is that a giant eel?!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "Scanners indicate it is a rare alpha breed called the archon eel.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Let’s beat this thing... For science!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Groan, "This has, literally, nothing to do with science. But I’m with you, let’s go!");
                }
            #endregion
            // Seven alternating lines closing the Calypso set, diver first and last. The next
            // case, MissionLoki1, sits in the region labelled Mission51.
            case MissionName.MissionCalypso25:
                #region Mission50

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Haha! I KNEW we could beat that thing! That was awesome!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Hell yeah it was, did you see how I evaded one of its electric shots like..!");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "Would you listen to that! Mr. Buddy himself, giddy like a schoolgirl from that fight.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "Nonsense! Not at all... This was incredibly dangerous and reckless.");
                    case 5:
                        return new DialogObj(DiverEmotions.Wink, "But also kind of awesome, admit it. Admit it!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Crazy, "It was awesome! I totally body slammed its stupid face!");
                    case 7:
                        return new DialogObj(DiverEmotions.Grin, "Ha! Great minds think alike! Time to dive off into the sunset!");
                }
            #endregion
            // Seven alternating lines. In case 3 only the first word is inside a color tag and the
            // rest is plain. dialogNum 8 returns the empty entry.
            case MissionName.MissionLoki1:
                #region Mission51

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Buddy! BUDDY! BUUUUUDDY!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Annoyed, "What? Stop yelling, my microphones are high fidelity after all.");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "<color=#d50000>THIS</color>... THis is the coolest thing I’ve ever done!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "Finally managed that arabesque spiral spin lasso backflip move?");
                    case 5:
                        return new DialogObj(DiverEmotions.Shock, "No... I wish! But we’re upside down and diving through an asteroid! How rad is that?!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Normal, "Fair point, I bet we’re the first sentients crazy enough to do this.");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "I bet we are! I’m so excited, let’s do this!");
                }
            #endregion
            // Five alternating lines without markup. The diver uses Sad at cases 1 and 3 and
            // Annoyed at 5. dialogNum 6 is empty.
            case MissionName.MissionLoki2:
                #region Mission52

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "Urp... I should have paid more attention during G-training back in college...");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "Fairly certain you should have paid more attention to all classes back in college.");
                    case 3:
                        return new DialogObj(DiverEmotions.Sad, "Please! Look at me, I’m a perfectly well-rounded indi... Urp!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "Don’t release your organic matter inside your helmet. That’d be a bad call.");
                    case 5:
                        return new DialogObj(DiverEmotions.Annoyed, "You... Don’t... Say... ");
                }

            #endregion
            // Five alternating lines, diver first and last. Buddy uses Normal and then Groan.
            // dialogNum 6 falls to the default.
            case MissionName.MissionLoki3:
                #region Mission53

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Annoyed, "Gotta stop... This constant... Spinning! It’s those stupid green cinnamon rolls!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "That’s... A genius nickname but they’re actually called Gravitazer Rotationus Exca...");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Soooo, green cinnamon rolls.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "...Yes.");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "Let’s show them who’s boss!");
                }
            #endregion
            // Six alternating lines, with Buddy ending the table at case 6 with the Sad face.
            // There is no markup. dialogNum 7 returns the empty entry.
            case MissionName.MissionLoki4:
                #region Mission54

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "What?! This place was supposed to be barren, it’s an asteroid after all!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "And yet it’s teeming with strange, alien life. We should docu...");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "You seeing this!? Some of them are dropping bombs on us!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Annoyed, "We should punch them. Violently.");
                    case 5:
                        return new DialogObj(DiverEmotions.Wink, "You don’t have hands, want me to use your face?");
                    case 6:
                        return new DialogObj(BuddyEmotions.Sad, "Nevermind.");
                }

            #endregion
            // Seven alternating lines without tags. Buddy speaks cases 2, 4 and 6 with Sad, Groan
            // and Normal. dialogNum 8 is past the end.
            case MissionName.MissionLoki5:
                #region Mission55

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Are those... Bouncy balls?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "Kind of...");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "What do you mean, kind of? Yes or no?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "They are indeed round and bouncy. They also have tiny little aliens inside them.");
                    case 5:
                        return new DialogObj(DiverEmotions.Sad, "Eggs. We are surrounded by bouncing alien eggs.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Normal, "Yes.");
                    case 7:
                        return new DialogObj(DiverEmotions.Wink, "Nothing can phase me anymore. Let’s bounce!");
                }

            #endregion
            // Seven alternating lines. Case 3 holds two separate colored spans that share one
            // color value, each closed before the plain text between them. dialogNum 8 returns the
            // empty entry.
            case MissionName.MissionLoki6:
                #region Mission56

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Wink, "I spy... With my little eye... A challenge!?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Color me intrigued, what do you have in mind?");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "Wait... No <color=#7300a9>but your organics are squishy</color> or <color=#7300a9>this is a bad idea, beep boop</color>?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Annoyed, "...");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "You really ARE enjoying these, aren’t you?!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Normal, "Maybe... Okay, yes I am.");
                    case 7:
                        return new DialogObj(DiverEmotions.Grin, "Hehe! Alright, ready to evade those weird moving... Alive walls? Let’s do this!");
                }
            #endregion
            // Seven alternating lines without markup, diver first and last. Buddy's faces run
            // Crazy, Groan, Normal. dialogNum 8 is empty.
            case MissionName.MissionLoki7:
                #region Mission57

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Another shop promotion! Woohoo! Finally a mod that aesthetically suits your style!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Crazy, "Red, evil, powerful and domineering?");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "You kinda look like a cute lil’ red goblin with tiny, stubby horns.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "Moving on... I now shoot lasers while dashing, but we can’t move during the dash.");
                    case 5:
                        return new DialogObj(DiverEmotions.Shock, "Lasers like those creepy aliens use?");
                    case 6:
                        return new DialogObj(BuddyEmotions.Normal, "Precisely the same.");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "YES! Time to give them a taste of their own laser-y medicine!");
                }

            #endregion
            // Five alternating lines, diver first and last. Buddy speaks cases 2 and 4 with
            // Surprised and then Normal. dialogNum 6 returns the empty entry.
            case MissionName.MissionLoki8:
                #region Mission58

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "So, I'm not imagining this... Are you seeing this Buddy?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Nope, it's real. Those black holes are acting like... Portals!");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "Not to sound like a scaredy-cat or anything but... I’ll be fine right?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Scanners show no sign of tearing so far, your organics should be fine traveling through them.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Seriously? That’s freaking sweet! Time to travel in intergalactic, dimensional style!");
                }

            #endregion
            // Four lines: diver, Buddy, diver, Buddy. Case 1 opens with a colored phrase followed
            // by plain text. dialogNum 5 already returns the empty Diver entry.
            case MissionName.MissionLoki9:
                #region Mission59

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "<color=#d50000>THIS IS AMAZING!</color> Look, I can teleport by touching these weird walls!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "I know I said it was safe... But you’re starting to glow.");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "Ah buddy! That’s so sweet!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "I meant literally...");
                }

            #endregion
            // Four alternating lines ending on Buddy. Case 4 is colored from start to end.
            // dialogNum 5 returns the empty entry.
            case MissionName.MissionLoki10:
                #region Mission60

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Woah, that looks like a lot of incoming debris!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "No time to enjoy the galactic view, stay alert and vigilant!");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "Says commander Buddy to rally his troops into battle. Onwards, men!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "<color=#0047b1>- Playing RideOfTheValkyries.mp3 -</color>");
                }

            #endregion
            // Eight alternating lines, diver first and Buddy last, with Normal on three of Buddy's
            // four entries. There is no markup. dialogNum 9 is empty.
            case MissionName.MissionLoki11:
                #region Mission61

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "I just can’t believe this... We’re not even diving in a chasm anymore! We’re out in space!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "I’m keeping a close eye on our distance to the ship... As well as your oxygen levels.");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "Daw! Aren’t you a caring robot.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Of course, I’d be done for without you. My monthly upgrade plan is in your name.");
                    case 5:
                        return new DialogObj(DiverEmotions.Wink, "Har-di-har, hilarious. Who knew I’d built such a sass-bot.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Normal, "Wasn’t stated in my package description, huh?");
                    case 7:
                        return new DialogObj(DiverEmotions.Smile, "Nope. Nor that he’d actually become my buddy!");
                    case 8:
                        return new DialogObj(BuddyEmotions.Normal, "Really? The name you gave me says otherwise...");
                }

            #endregion
            // Five alternating lines without tags. Buddy uses Normal for both of its entries,
            // cases 2 and 4. dialogNum 6 falls to the default.
            case MissionName.MissionLoki12:
                #region Mission62

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "My suit’s starting to show its wear and tear. Are there any oxygen leaks yet?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "You’re alright for now, but it’s only a matter of time.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Maybe it’s time to shop for some new gear, huh?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "There’s plenty of star stuff we can collect around here.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Grab all the shinies! Mama needs some new clothes!");
                }

            #endregion
            // Seven alternating lines, diver first and last. Buddy speaks cases 2, 4 and 6, using
            // Surprised twice and then Groan. dialogNum 8 returns the empty entry.
            case MissionName.MissionLoki13:
                #region Mission63

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "You know, I just realized something while diving down this trippy wormhole.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "What’s that?");
                    case 3:
                        return new DialogObj(DiverEmotions.Shock, "It occurred to me while I brushed past that wall, narrowly avoiding certain death...");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "Go on?");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "That what we’re doing here is... Really freaking awesome!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Groan, "I don’t know what I expected.");
                    case 7:
                        return new DialogObj(DiverEmotions.Scream, "Let's do this!");
                }
            #endregion
            // Five alternating lines without markup. The diver's faces run Awkward, Wink, Scream.
            // dialogNum 6 is empty.
            case MissionName.MissionLoki14:
                #region Mission64

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Awkward, "For being space, things sure are getting cramped out here!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Groan, "I sense another bet incoming.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Right you are! Let’s see how closely I can brush past these things!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "I bet I can get closer than you!");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, " Oh-hoh! Betting now as well, are we? Getting arrogant no less, bring it on big guy!");
                }

            #endregion
            // Five alternating lines, diver first and last, each diver line using Scream or Grin.
            // Buddy speaks cases 2 and 4. dialogNum 6 returns the empty entry.
            case MissionName.MissionLoki15:
                #region Mission65

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "Our credit score is off the charts! Another shop promotion, hooray!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "Seems like we got more lasers to play with. I shoot two lasers while braking but dashing is only an evade move now.");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "That’s... Just... Too... AWESOME! Time to wreck this place!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Booting up targeting system... Warming up the overdrive... Initiating laser reticle...");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "Ghihihihi, so freaking cool!");
                }
            #endregion
            // Five alternating lines. The diver's closing line, case 5, colors a short phrase in
            // mid-sentence. dialogNum 6 is past the end.
            case MissionName.MissionLoki16:
                #region Mission66

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Sad, "Woaah! I’m getting thrown all over the place. What’s up with the turbulence?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Normal, "There’s no air here to cause such turbulence. I expect some funky black hole magic.");
                    case 3:
                        return new DialogObj(DiverEmotions.Wink, "Magic? From Mr. Science wizz Buddy?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "...Listen, I’m not omnipotent. I just know something strange is about to happen alright?");
                    case 5:
                        return new DialogObj(DiverEmotions.Smile, "Sooo, space magic. <color=#d50000>I KNEW IT</color>!");
                }
            #endregion
            // Seven lines where cases 6 and 7 are consecutive Buddy entries, so the table ends on
            // two Buddy turns. The diver's cases 3 and 5 are colored in whole or in part.
            // dialogNum 8 is empty.
            case MissionName.MissionLoki17:
                #region Mission67

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Well, you called it. You absolutely called it. No doubt about it.");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "You’re surprisingly calm considering we just teleported to a...");
                    case 3:
                        return new DialogObj(DiverEmotions.Scream, "<color=#d50000>WHERE THE HECK ARE WE?!</color>");
                    case 4:
                        return new DialogObj(BuddyEmotions.Groan, "It appears to be an abandoned space elev-");
                    case 5:
                        return new DialogObj(DiverEmotions.Shock, "If it’s abandoned... <color=#d50000>WHY ARE WE CHASED BY CRAZY ROBOTS?</color>");
                    case 6:
                        return new DialogObj(BuddyEmotions.Annoyed, "...Stop interrupting me. It appears the sentries are still functional. Somewhat.");
                    case 7:
                        return new DialogObj(BuddyEmotions.Normal, "Let me try to communicate with them, maybe they’re friendly.");
                }
            #endregion
            // Five lines that open with a Buddy entry and then alternate. Case 3 is the second
            // runtime-assembled line, which picks one entry from a local list.
            case MissionName.MissionLoki18:
                #region Mission68

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(BuddyEmotions.Normal, "Still trying to communicate with them but I’m just receiving insane paradoxes.");
                    case 2:
                        return new DialogObj(DiverEmotions.Grin, "Like what?");
                    case 3:
                        // Rebuilt on every call that reaches case 3. Entries end without closing
                        // punctuation because the return below appends a period.
                        string[] paradoxes = { "If you replace all your parts, are you still apart", "If you go back in time, kill your creator, do you still dance the nigth away", "What if Pinocchio says his nose is going to grow now? What if he has a cold", "Which came first, the chicken or the egg? Or the Omelette", "Rule 1: Ignore all the rules! Party time", "This statement is a lie. Or is it? I forgot", "If everything is possible, is it possible for something to be impassable? I mean, impossible. Oh man", "Being born is a death sentence. Except if you're a robot, beep boop", "What happens when an immovable object meets an unstoppable force? Or was it the other way around..", "What is the answer to this question? I bet it's waffle", "There are 10 kinds of people in this world, those that undertand binary, and those that don't. And those that don't. And those that don't.."};
                        // Same indexing as the title pick in the Calypso table: 0 and the list
                        // length go to Next, and the result indexes this array directly, so the
                        // list must keep at least one entry.
                        string chosenParadox = paradoxes[ UtilityManager.rand.Next(0, paradoxes.Length) ];
                        // The whole line is inside one tag. A pick of "Rule 1: Ignore all the
                        // rules! Party time" gives <color=#0047b1>Like...Rule 1: Ignore all the
                        // rules! Party time.</color> with a trailing space. An entry that already
                        // ends in two dots, such as the one ending "the other way around..", comes
                        // out with three.
                        return new DialogObj(BuddyEmotions.Normal, "<color=#0047b1>Like..." + chosenParadox + ".</color> ");
                    case 4:
                        return new DialogObj(DiverEmotions.Awkward, "Huh?! That makes no sense! Let’s make a mad dash outta here!");
                    case 5:
                        return new DialogObj(BuddyEmotions.Sad, "This is utterly terrifying.");
                }
            #endregion
            // Six alternating lines, with Buddy last at case 6, which colors one word. dialogNum 7
            // returns the empty Diver entry.
            case MissionName.MissionLoki19:
                #region Mission69

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Smile, "You doing okay over there, Buddy?");
                    case 2:
                        return new DialogObj(BuddyEmotions.Groan, "I just wiped my memory of the entire... Conversation I had with those broken bots.");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "I wish I could just wipe my memory like that sometimes.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "One of the many inferior features of your organics. But I still like you more than those bots.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "Flattered, really. How about we lose them with those portals!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Surprised, "Now <color=#d50000>THAT</color> will be a memory worth keeping!");
                }
            #endregion
            // Four lines: diver, Buddy, diver, Buddy, without markup. dialogNum 5 already returns
            // the empty entry.
            case MissionName.MissionLoki20:
                #region Mission70

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Did I just stumble into a spy movie?! There are lasers everywhere!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Groan, "These ones are a bit less subtle. They don’t trigger an alarm but burn us to a crisp.");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "But the same could happen to those bots, riiight?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Sure, but I'd still make sure to collect some star stuff to stay alive...");
                }

            #endregion
            // Six alternating lines ending on Buddy, with the diver using Grin at cases 1 and 3.
            // There are no tags. dialogNum 7 is empty.
            case MissionName.MissionLoki21:
                #region Mission71

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "I’m so excited, I can’t stay still!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "This really is an awesome dive. I’m having a blast.");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "Of course you are! We’re thrill seeking bad-asses diving in the depth of space!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "Let’s show the world our moves!");
                    case 5:
                        return new DialogObj(DiverEmotions.Scream, "You and me, Buddy! Let’s do this!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Surprised, "Heh. Let’s do this!");
                }
            #endregion
            // Six lines that open with a Buddy entry and then alternate, so the diver has the last
            // word at case 6. Case 2 colors one word. dialogNum 7 returns the empty entry.
            case MissionName.MissionLoki22:
                #region Mission72

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(BuddyEmotions.Normal, "I just had an idea, ready for another bet?");
                    case 2:
                        return new DialogObj(DiverEmotions.Shock, "<color=#d50000>YOU</color> have a bet? Woah! Of course I’m ready!");
                    case 3:
                        return new DialogObj(BuddyEmotions.Normal, "Let’s see how many of these defunct bots we can destroy!");
                    case 4:
                        return new DialogObj(DiverEmotions.Wink, "Buddy, buddy, buddy... You are looking quite evil there, wouldn’t want ya as an enemy!");
                    case 5:
                        return new DialogObj(BuddyEmotions.Surprised, "Are you ready?");
                    case 6:
                        return new DialogObj(DiverEmotions.Grin, "Let's go!");
                }
            #endregion
            // Six alternating lines. Buddy's cases 2 and 4 are fully colored with the same value,
            // and case 6 is a plain Buddy line. dialogNum 7 is empty.
            case MissionName.MissionLoki23:
                #region Mission73

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Shock, "Ohhh, this shop promotion is extra special! You’re looking quite handsome there!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Annoyed, "<color=#dca600>Indubitably, though we prefer the term regal. This golden couture isn’t just for show. You have three health and 4 dash now!</color>");
                    case 3:
                        return new DialogObj(DiverEmotions.Grin, "You’d look even more adorable with a bowtie and a top hat!");
                    case 4:
                        return new DialogObj(BuddyEmotions.Annoyed, "<color=#dca600>Are you even listening to me? The downside is you don’t get to keep star stuff.</color>");
                    case 5:
                        return new DialogObj(DiverEmotions.Smile, "Maybe with a monocle and a tiny cane as well... Dawww!");
                    case 6:
                        return new DialogObj(BuddyEmotions.Annoyed, "...");
                }
            #endregion
            // Seven alternating lines without markup, diver first and last. Buddy uses Sad,
            // Surprised and then Crazy. dialogNum 8 returns the empty Diver entry.
            case MissionName.MissionLoki24:
                #region Mission74

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Grin, "Woah! We’re back in the asteroid! Oddly convenient!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Sad, "...");
                    case 3:
                        return new DialogObj(DiverEmotions.Awkward, "What’s that rumbling noise... And why are all the lil’ aliens freaking out?");
                    case 4:
                        return new DialogObj(BuddyEmotions.Surprised, "Looks like we’ve awoken something. Something very big and... Very old.");
                    case 5:
                        return new DialogObj(DiverEmotions.Grin, "How big? Can we beat it?");
                    case 6:
                        return new DialogObj(BuddyEmotions.Crazy, "We should try to get out of here. Quickly.");
                    case 7:
                        return new DialogObj(DiverEmotions.Shock, "-gulp-");
                }

            #endregion
            // Thirteen alternating lines, the longest table: the diver speaks every odd case and
            // Buddy every even one. Cases 9 and 10 carry an ellipsis only, each with a Sad face
            // for its speaker. dialogNum 14 returns the empty entry.
            case MissionName.MissionLoki25:
                #region Mission75

                switch (dialogNum)
                {
                    default:
                        return new DialogObj(DiverEmotions.NULL, string.Empty);
                    case 1:
                        return new DialogObj(DiverEmotions.Scream, "I can’t believe we made it out of there alive! That was insane!");
                    case 2:
                        return new DialogObj(BuddyEmotions.Surprised, "A thrill ride of a lifetime.");
                    case 3:
                        return new DialogObj(DiverEmotions.Smile, "Yeah... You can’t beat that. Just... Mind blowing.");
                    case 4:
                        return new DialogObj(BuddyEmotions.Normal, "...");
                    case 5:
                        return new DialogObj(DiverEmotions.Awkward, "I... Guess it’s time to call it.");
                    case 6:
                        return new DialogObj(BuddyEmotions.Normal, "We did it, we can pack up and go home.");
                    case 7:
                        return new DialogObj(DiverEmotions.Awkward, "Finally get some rest...");
                    case 8:
                        return new DialogObj(BuddyEmotions.Normal, "Cherish the dives we had...");
                    case 9:
                        return new DialogObj(DiverEmotions.Sad, "...");                    
                    case 10:
                        return new DialogObj(BuddyEmotions.Sad, "...");
                    case 11:
                        return new DialogObj(DiverEmotions.Smile, "You thinking what I'm thinking? ");
                    case 12:
                        return new DialogObj(BuddyEmotions.Crazy, "Yes. Screw that, let's go again!");
                    case 13:
                        return new DialogObj(DiverEmotions.Grin, "Wohee!");
                }
            #endregion
        }
    }
    #region Structs and Enums
    /// <summary>
    /// Holds one line of dialog as an immutable value. Every field is readonly and set only in the
    /// two constructors, so an entry can't be changed after ReturnMissionText builds it. Returning
    /// it hands the caller its own copy of all four fields.
    /// </summary>
    public struct DialogObj
    {
        /// <summary>
        /// Diver is declared first, so it is the zero value. Both default(DialogObj) and the empty
        /// entries returned past the end of a table report Diver as the speaker.
        /// </summary>
        public enum Speaker { Diver, Buddy }

        /// <summary>
        /// Set by whichever constructor ran, never passed in. Read it before choosing a face field,
        /// because the field belonging to the silent speaker holds that enum's NULL member.
        /// </summary>
        public readonly Speaker dialogSpeaker;
        /// <summary>
        /// May contain rich-text color tags as plain characters. It is empty for the entry returned
        /// past the end of a table.
        /// </summary>
        public readonly string dialogText;
        /// <summary>
        /// Meaningful only when dialogSpeaker is Diver; Buddy lines leave it at DiverEmotions.NULL.
        /// </summary>
        public readonly DiverEmotions diverFace;
        /// <summary>
        /// Meaningful only when dialogSpeaker is Buddy; Diver lines leave it at BuddyEmotions.NULL.
        /// </summary>
        public readonly BuddyEmotions buddyFace;

        //constructors:

        public DialogObj(DiverEmotions face, string text)
        {
            // Choosing this overload is what makes a line a Diver line. The compiler picks it from
            // the first argument's static type, so even DiverEmotions.NULL gives a Diver entry. A
            // bare literal 0 converts to either enum, which makes such a call ambiguous.
            dialogSpeaker = Speaker.Diver;
            diverFace = face;
            dialogText = text;

            // Setting the Buddy face to NULL ensures a Diver entry never carries a Buddy
            // expression, so either face can be checked against NULL.
            buddyFace = BuddyEmotions.NULL;
        }

        public DialogObj(BuddyEmotions face, string text)
        {
            // The BuddyEmotions overload is the only route to a Buddy entry. The speaker follows
            // the parameter type, not the member passed.
            dialogSpeaker = Speaker.Buddy;
            buddyFace = face;
            dialogText = text;

            // Mirrors the Diver constructor: the Diver face is set to NULL so only the speaking
            // character's face holds a value.
            diverFace = DiverEmotions.NULL;
        }
    }

    /// <summary>
    /// NULL comes first, which makes it the zero value and the marker for no face. Members are
    /// numbered by position, so inserting one in the middle shifts every later value. Any data that
    /// stores these as integers, as Unity does for serialized enum fields, would then read a
    /// different face.
    /// </summary>
    public enum BuddyEmotions
    {
        /// <summary>
        /// Stands for the face of the speaker who isn't talking. No entry in ReturnMissionText
        /// passes it to the Buddy constructor.
        /// </summary>
        NULL,
        Normal,
        Annoyed,
        Groan,
        Sad,
        Crazy,
        Surprised
    }

    /// <summary>
    /// Shares the names Sad and Annoyed with BuddyEmotions, but the two are distinct types with
    /// their own numbering: DiverEmotions.Annoyed is 8 while BuddyEmotions.Annoyed is 2. A face
    /// therefore can't be moved between speakers by its integer value.
    /// </summary>
    public enum DiverEmotions
    {
        /// <summary>
        /// Marks the absent Diver face on Buddy entries. It is also the face of every empty entry
        /// returned past the end of a table, where it is paired with empty text.
        /// </summary>
        NULL,
        Grin,
        Shock,
        Awkward,
        Sad,
        Scream,
        Wink,
        Smile,
        Annoyed
    }
    #endregion
}
