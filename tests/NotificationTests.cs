/*
 * Checks the notification centre singleton. Observers added under a name hear posts to that name
 * in the order they were added. Removing one stops only that pairing, and posting to or removing
 * from an unknown name does nothing.
 */
using System.Collections.Generic;
using NotificationScripts;
using Xunit;

/// <summary>Observers are added and removed by name and hear what is posted to that name.</summary>
public class NotificationTests : GameTest
{
	[Fact]
	public void ObserversHearOnlyTheirNameUntilRemoved()
	{
		INotificationManager center = NotificationCenter.Instance;
		Assert.Same(center, NotificationCenter.Instance);
		var heard = new List<string>();
		NotificationDelegate first = n => heard.Add("first " + n.Sender + " " + n.Data);
		NotificationDelegate second = n => heard.Add("second " + n.Sender + " " + n.Data);
		center.AddObserver(first, "test.opened");
		center.AddObserver(second, "test.opened");
		center.AddObserver(second, "test.closed");
		try
		{
			center.PostNotification("test.opened", new Notification("door", 3));
			Assert.Equal(new[] { "first door 3", "second door 3" }, heard);

			heard.Clear();
			center.RemoveObserver(first, "test.opened");
			center.RemoveObserver(first, "test.never");
			// A post without a Notification gives observers a sender and data that print as empty,
			// hence the two spaces in "second  ".
			center.PostNotification("test.opened");
			center.PostNotification("test.nobody");
			Assert.Equal(new[] { "second  " }, heard);

			heard.Clear();
			center.RemoveObserver(second, "test.opened");
			center.PostNotification("test.opened");
			center.PostNotification("test.closed", new Notification("lid"));
			Assert.Equal(new[] { "second lid " }, heard);
		}
		finally
		{
			// Removing the last registration leaves the shared singleton with no observer from
			// this test.
			center.RemoveObserver(second, "test.closed");
		}
	}
}
