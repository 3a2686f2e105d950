// Stand-ins for SDKs that the scripts only name in using lines (GameAnalytics, GUI Animator, the
// studio's shared code): empty namespaces.
namespace GameAnalyticsSDK
{
}

namespace GUIAnimator
{
}

namespace dorvotecGames
{
}
