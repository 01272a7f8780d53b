// Stand-in for Unity's UnityEngine.SocialPlatforms.IAchievementDescription, which GameCenterManager names.
namespace UnityEngine.SocialPlatforms
{
	public interface IAchievementDescription
	{
	}
}
