using Microsoft.Win32;

namespace QuavaBex
{
    /// <summary>
    /// Turns Task Manager off and on for the signed-in user through the DisableTaskMgr policy.
    /// </summary>
    public static class Common
    {
        private const string PolicyKey = @"Software\Microsoft\Windows\CurrentVersion\Policies\System";

        public static void DisableTaskManager()
        {
            SetTaskManagerPolicy(1);
        }

        public static void EnableTaskManager()
        {
            SetTaskManagerPolicy(0);
        }

        private static void SetTaskManagerPolicy(int disabled)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PolicyKey))
            {
                key.SetValue("DisableTaskMgr", disabled, RegistryValueKind.DWord);
            }
        }
    }
}
