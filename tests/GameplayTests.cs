using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void LeavingTheFirstRoomShowsTheNextMessage()
    {
        Level_Manager lm = Play(0);
        Assert.Equal("Where Am I?? How I Came Up Here?", lm.ObjBanner.msg.text);
        GameObject room = Level_Changer.instance.Levels[0].GetComponent<L1_script>().Activities[0];
        Exit(room, lm.Player);
        Assert.Equal("Find A Way To Exit This Room", lm.ObjBanner.msg.text);
        Assert.False(room.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
