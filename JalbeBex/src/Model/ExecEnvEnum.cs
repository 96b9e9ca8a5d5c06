/*
 * Execution environments; OnInitSystem compares ExeEnv against the name of Local.
 */
namespace JalbeBex.Model
{
    public enum ExecEnvEnum
    {
        Prod,
        Test,
        Local,
        Uat
    }
}
