/*
 * Builds this serial driver's editing controls by group name, binds each one to the driver's API
 * object and group, and uses two of them to produce summaries; the driver and maker names come
 * from the assembly's string resources.
 */
using System;
using System.Reflection;
using System.Resources;

using ComSystem.BaseClasses.EditDriver;

namespace ComSystem.Drivers.RENVAREX_SSIO
{
	public class DriverProperty : ComSystem.BaseClasses.EditDriver.DriverProperty
	{
		public DriverProperty()
		{

		}

		/// <summary>
		/// Maps a group name to a new control; a name that matches none of the five groups returns
		/// null before any member is set.
		/// </summary>
		public override IDriverControl NewGUI(UInt32 DriverID, string Group)
		{
			IDriverControl pDriverControl = null;

			if("guiportsio" == Group){
				pDriverControl = new PortSIOControl();
			}else if("guimachinesio" == Group){
				// Only this group calls the base NewGUI first, and its return value is discarded.
				base.NewGUI(DriverID,Group);
				pDriverControl = new MachineSIOControl();
			}else if("guibitdevice" == Group){
				pDriverControl = new DeviceControl();
			}else if("guiworddevice" == Group){
                pDriverControl = new DeviceControl();
            }
            else if (("guidsystemdevice" == Group))
            {
                pDriverControl = new DeviceControl();
            }            

			if(null == pDriverControl){
				return null;
			}

			// Set Member
			 ((DriverControl)pDriverControl).DriverAPIs = this.DriverAPIs(DriverID);
			 ((DriverControl)pDriverControl).Group = Group;

			return(pDriverControl);
		}



		public override UInt32 InQuiry(UInt32 DriverID, string Key)
		{

			return base.InQuiry(DriverID, Key);


		}

		public override object GetPropertySummary(UInt32 DriverID, string strKey)
		{
			DriverControl pDriverControl = null;

			// Only these two keys are handled; any other key leaves the control null, so the
			// method returns null.
			switch (strKey){
				case "[node,summary]":
					pDriverControl = NewGUI(DriverID, "guimachinesio") as DriverControl;
					break;
				case "[sio,summary]":
					pDriverControl = NewGUI(DriverID, "guiportsio") as DriverControl;
					break;
			}

			if(null == pDriverControl){ //error
				return null;
			}

			return pDriverControl.GetSummary();
		}

		public override object GetPropertyName(UInt32 DriverID)
		{
			// The resource base name follows the runtime type's namespace plus ".String" and is
			// looked up in the executing assembly.
			string strBaseName =  this.GetType().Namespace + ".String";
			ResourceManager pResources = new ResourceManager(strBaseName, Assembly.GetExecutingAssembly());	
			return (pResources.GetString("Name"));
		}

		public override object GetPropertyMakerName(UInt32 DriverID)
		{
			string strBaseName =  this.GetType().Namespace + ".String";
			ResourceManager pResources = new ResourceManager(strBaseName, Assembly.GetExecutingAssembly());	
			return (pResources.GetString("MakerName"));
		}

	}


}
