using System;
using System.Management; // add reference to System.Management.dll
using Microsoft.Win32;
using System.Windows.Forms; // note: need to have reference to System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    static class HardDriveDecoder
    {
        /// <summary>
        /// A partition name as reported by WMI; the disk that holds it is the disk whose serial
        /// number is used.
        /// </summary>
        private const string PARTITION_ZERO_NAME = "Disk #0, Partition #0";
        /// <summary>
        /// Returned in place of a serial when no disk has that partition; the result is cached like
        /// a real serial.
        /// </summary>
        private const string HARD_DRIVE_SERIAL_NOT_AVAIL = "{PrimaryDriveSerialNotFound}";
        /// <summary>
        /// Returned when the matching disk has no SerialNumber value.
        /// </summary>
        private const string HARD_DRIVE_SERIAL_NULL = "{NullSerial}";

        /// <summary>
        /// m_primaryHardDriveSerialNumber is a string used for machine ID encoding. To generate this string
        /// that is unique for this machine, we need to query the PC's hard drive serial number.  This
        /// serial number is queried only once and then cached in this variable for subsequent reads.
        /// </summary>
        private static string m_primaryHardDriveSerialNumber = null;

        #region "Internal member functions"

        /// <summary>
        /// This function will check if m_primaryHardDriveSerialNumber has already been assigned. If not, it
        /// will attempt to read the hard drive Serial Number and then cache it. Otherwise,
        /// it will return the cached value stored in m_primaryHardDriveSerialNumber.
        /// </summary>
        /// <returns>primary hard drive serial number</returns>
        internal static string GetPrimaryHardDriveSerialNumber()
        {
            // The lookup runs at most once per process, since both fallback strings are non-null
            // and get cached too.
            if (m_primaryHardDriveSerialNumber == null)
            {
                m_primaryHardDriveSerialNumber = DoGetPrimaryHardDriveSerialNumber();
            }

            return m_primaryHardDriveSerialNumber;
        }

        #endregion

        #region "Private member functions"

        /// <summary>
        /// This function will return the primary hard drive serial number without doing any
        /// rounds of checking.
        /// </summary>
        /// <returns>primary hard drive serial number</returns>
        private static string DoGetPrimaryHardDriveSerialNumber()
        {
            // Note: The primary hard drive's serial number that we will be returning is from
            // the hard drive with the primary partition.

            string executablePath = Application.ExecutablePath;

            // This value is never used below.
            string allDrives = executablePath.Substring(0, 1);

            ManagementObjectSearcher searcher =
            new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
 
            ManagementObjectCollection collection = searcher.Get();

            int harddriverNumberInWhichPartitionZeroExists = -1;
            string deviceIdInWhichPartitionZeroExists = null;
            int harddrivecounter = 0;

            // harddrivecounter counts disks in the order the Win32_DiskDrive query returns them.
            foreach (ManagementObject wmi_HD in collection)
            {
                foreach (ManagementObject partition in wmi_HD.GetRelated("Win32_DiskPartition"))
                {
                    if(PARTITION_ZERO_NAME.Equals(partition["Name"]))
                    {
                        // found the drive that has this partition, capture this location.
                        harddriverNumberInWhichPartitionZeroExists = harddrivecounter;
                        deviceIdInWhichPartitionZeroExists = (string)wmi_HD["DeviceID"];
                        break;
                    }
                }

                // Stops at the first disk that holds the partition, so the counter stays on that
                // disk's position.
                if (harddriverNumberInWhichPartitionZeroExists != -1)
                {
                    break;
                }

                // increment this counter
                harddrivecounter++;
            }

            if(harddriverNumberInWhichPartitionZeroExists == -1)
            {
                // did not find any drives with partition zero, so need to return an error
                return HARD_DRIVE_SERIAL_NOT_AVAIL;
            }

            // The media entry of that disk is the one whose Tag is the disk's DeviceID (for example
            // \\.\PHYSICALDRIVE0); the two queries need not list the disks in the same order.
            string numberFromHD = null;
            ManagementObjectSearcher multiDiskSearcher =
            new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            foreach (ManagementObject drive in multiDiskSearcher.Get())
            {
                if(string.Equals(deviceIdInWhichPartitionZeroExists, (string)drive["Tag"], StringComparison.OrdinalIgnoreCase))
                {
                    // The cast yields null when the property is empty, and that falls through to
                    // the null fallback below.
                    numberFromHD = (string)drive["SerialNumber"];
                    break;
                }
            }

            if (numberFromHD != null)
            {
                return numberFromHD;
            }

            return HARD_DRIVE_SERIAL_NULL;
        }

        #endregion
    }
}
