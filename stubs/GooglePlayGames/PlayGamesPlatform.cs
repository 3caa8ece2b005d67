// Stand-in for the GooglePlayGames plug-in: the scripts only name its namespace. Sign-in goes
// through UnityEngine's Social, whose stand-in answers that nobody is signed in.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
    }
}
