/*
 * Two strategies that ScreenMenuViewModel assigns to the menu's ToExecuteAction: the password
 * variant answers true, the confirm variant false.
 */
namespace Bellabex.Modules.LockedMenu.ViewModel.StrategyPattern 
{ 
	public abstract class CheckToExecuteAction
	{
		public abstract bool CheckToExecute();
	}

	public class ConfirmToExecuteAction : CheckToExecuteAction
	{
		public override bool CheckToExecute()
		{
			return false;
		}
	}

	public class PasswordToExecuteAction : CheckToExecuteAction
	{
		public override bool CheckToExecute()
		{
			return true;
		}
	}
}
