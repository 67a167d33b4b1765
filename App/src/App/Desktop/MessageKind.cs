namespace App.Desktop
{
	/// <summary>
	/// 消息类型: Question and Confirm ask the user; the others only tell.
	/// </summary>
	public enum MessageKind
	{
		Question,
		Confirm,
		Success,
		Warning,
		Error
	}
}
