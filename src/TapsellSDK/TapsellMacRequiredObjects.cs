using UnityEngine;

#if UNITY_IPHONE
using UnityEditor.iOS.Xcode;


using UnityEditor;

using UnityEditor.Callbacks;
#endif

namespace TapsellSDK{
	public class TapsellMacRequiredObjects {

		#if UNITY_IPHONE
		[PostProcessBuild]
		public static void OnPostprocessBuild(BuildTarget target, string buildpath)
		{
			if (target == BuildTarget.iPhone)
			{
				//Get the pbxproject path
				string projPath = PBXProject.GetPBXProjectPath(buildpath);

				//Create a new PBXProject to read and write from the project file
				var pbxproj = new PBXProject();
				pbxproj.ReadFromFile(projPath);

				//Get the unity main target guid for setting up everything properly
				var unityMainTargetGuid = pbxproj.TargetGuidByName(PBXProject.GetUnityTargetName());

				pbxproj.AddFrameworkToProject(unityMainTargetGuid, "AdSupport.framework", false);

				pbxproj.AddFrameworkToProject(unityMainTargetGuid, "AVFoundation.framework", false);

				pbxproj.AddFrameworkToProject(unityMainTargetGuid, "CoreGraphics.framework", false);

				pbxproj.AddFrameworkToProject (unityMainTargetGuid, "CoreMedia.framework", false);

				pbxproj.AddFrameworkToProject(unityMainTargetGuid, "CoreTelephony.framework", false);

				pbxproj.AddFrameworkToProject(unityMainTargetGuid, "libsqlite3.tbd", false);

				pbxproj.AddFrameworkToProject(unityMainTargetGuid, "libz.tbd", false);


				pbxproj.WriteToFile(projPath);
			}
		}
		#endif
	}
}
