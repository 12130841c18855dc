/*
 * Runs the membership avatar test from a console entry point, outside NUnit.
 */
using Rentetia.Portal.Tests.Rentetia.Portal.CoreTests;

namespace Rentetia.Portal.Tests
{
	public class Program
	{	   
		static void Main()
		{  
		   MembershipTest test = new MembershipTest(); 
		   test.InsertAvatar();
		}		
		
	}
}
