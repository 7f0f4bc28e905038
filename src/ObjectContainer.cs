/*
 * Holds one reference of any type, which can be read or replaced through a single property.
 */
using System;

namespace SecureDataOrganizerApp
{
    class ObjectContainer
    {
        /// <summary>
        /// Stays null until the Object property is first assigned.
        /// </summary>
        private object m_object;

        public object Object {
            get
            {
                return m_object;
            }
            set
            {
                m_object = value;
            }
        }
    }
}
