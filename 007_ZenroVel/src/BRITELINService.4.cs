/*
 * Searches one customer's node tree for a text phrase, with the node type given as an integer. For
 * most types, it first collects the ids of entity rows where any listed text column contains the
 * phrase. Then, for each id, it fetches the first tree node that references that row, belongs to
 * CustomerId and has the requested type. Cabinet and any unnamed type skip the entity tables and
 * match the phrase against the tree nodes' own Name and ShortName. Every query goes through the
 * shared _context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZenroVel.Model;
using ZenroVel.Model.Helpers;

namespace ZenroVel
{
    public partial class BRITELINService : IGMSTService
    {
        /// <summary>
        /// Entity branches add exactly one entry per matched id, using FirstOrDefault. When no tree
        /// node fits, that entry is null, so callers can receive null items in the list.
        /// </summary>
        public List<Tree> GetNodesByPhrase(int NodeType, long CustomerId, string Phrase)
        {
            List<Tree> m = new List<Tree>();
            List<long> id = new List<long>();
            // The integer is cast to the enum without a range check. Any value without a named
            // case falls through to the default branch and is searched by name.
            switch ((BRITELINEnums.NodeType)NodeType)
            {
                case BRITELINEnums.NodeType.Customer:
                    id = _context.Customer.Where(c => c.PhoneNo.Contains(Phrase) || c.ZipCode.Contains(Phrase) || c.Email.Contains(Phrase) || c.City.Contains(Phrase) || c.Address.Contains(Phrase)).Select(c => c.Id).ToList();
                    // The node filter requires TreeCustomerId to equal both the matched customer
                    // id and CustomerId. Only the caller's own customer row can produce a node;
                    // every other matching customer adds a null.
                    if (id != null)
                        foreach (var i in id)
                            m.Add(_context.TREE.Where(t => t.TreeCustomerId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                    break;
                // Example: if phrase "230" matches devices 5 and 9, but only device 5 has a
                // Device-type node for this customer, the result is [node of 5, null].
                case BRITELINEnums.NodeType.Device:                    
                    // Like the other entity branches, this runs one TREE query per matched id, so
                    // the number of database round trips grows with the number of matching rows.
                    id = _context.Device.Where(d => d.AppliedParts.Contains(Phrase) || d.Certyficate.Contains(Phrase) || d.Description.Contains(Phrase) || d.MainConnection.Contains(Phrase) || d.Manufacturer.Contains(Phrase) || d.NominalCurrent.Contains(Phrase) || d.NominalPower.Contains(Phrase) || d.NominalVoltage.Contains(Phrase) || d.SafetyClass.Contains(Phrase) || d.SerialNo.Contains(Phrase) || d.TouchableParts.Contains(Phrase)).Select(d => d.Id).ToList();
                    if (id != null)
                        foreach (var i in id)
                            m.Add(_context.TREE.Where(t => t.DeviceId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                    break;
                case BRITELINEnums.NodeType.EL_Circuit:                    
                    id = _context.Circuit.Where(c => c.Characteristic.Contains(Phrase) || c.CrossSection.Contains(Phrase) || c.RatedCurrent.Contains(Phrase) || c.Type.Contains(Phrase)).Select(c => c.Id).ToList();
                    if (id != null)
                        foreach (var i in id)
                            m.Add(_context.TREE.Where(t => t.CircuitId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                    break;
                case BRITELINEnums.NodeType.Machine:                    
                    id = _context.Machine.Where(ma => ma.CrossSection.Contains(Phrase) || ma.RatedCurrent.Contains(Phrase) || ma.Type.Contains(Phrase) || ma.WireType.Contains(Phrase)).Select(ma => ma.Id).ToList();
                    if (id != null)
                        foreach (var i in id)
                        {
                            m.Add(_context.TREE.Where(t => t.MachineId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                        }
                    break;
                case BRITELINEnums.NodeType.Mesuring_Point:
                    id = _context.MeasuringPoint.Where(mp => mp.CrossSection.Contains(Phrase) || mp.Type.Contains(Phrase) || mp.WireType.Contains(Phrase)).Select(mp => mp.Id).ToList();
                    if (id != null)
                        foreach (var i in id)
                        {
                            m.Add(_context.TREE.Where(t => t.MeasuringPointId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                        }
                    break;
                case BRITELINEnums.NodeType.Object:
                    id = _context.Object.Where(o => o.Address.Contains(Phrase) || o.City.Contains(Phrase) || o.Description.Contains(Phrase) || o.Email.Contains(Phrase) || o.Frequency.Contains(Phrase) || o.Mains.Contains(Phrase) || o.MeterSerialNo.Contains(Phrase) || o.MeterReading.Contains(Phrase) || o.PhoneNo.Contains(Phrase) || o.Voltage.Contains(Phrase) || o.ZipCode.Contains(Phrase)).Select(o => o.Id).ToList();
                    if (id != null)
                        foreach (var i in id)
                            m.Add(_context.TREE.Where(t => t.ObjectId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                    break;
                case BRITELINEnums.NodeType.RCD:
                    id = _context.RCD.Where(r => r.Characteristic.Contains(Phrase) || r.Type.Contains(Phrase)).Select(r => r.Id).ToList();
                    if (id != null)
                        foreach (var i in id)
                            m.Add(_context.TREE.Where(t => t.RcdId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                    break;
                case BRITELINEnums.NodeType.Room:
                    id = _context.Room.Where(r => r.FloorClasyfication.Contains(Phrase) || r.FloorColor.Contains(Phrase) || r.FloorManufacturer.Contains(Phrase) || r.FloorType.Contains(Phrase)).Select(r => r.Id).ToList();
                    if (id != null)
                        foreach (var i in id)
                            m.Add(_context.TREE.Where(t => t.RoomId == i && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).FirstOrDefault());
                    break;
                // Cabinet has no entity table searched here and shares the name search with
                // unknown types.
                case BRITELINEnums.NodeType.Cabinet:
                default:
                    // A single query returns every matching node, not just the first, and the list
                    // contains no nulls.
                    List<Tree> trees =  _context.TREE.Where(t =>( t.ShortName.Contains(Phrase) || t.Name.Contains(Phrase)) && t.TreeCustomerId == CustomerId && t.Type == (int?)NodeType).ToList();
                    if (trees != null)
                        m.AddRange(trees);
                    break;                                                                              
            }
            // None of the queries apply an ordering, so the result order is whatever the database
            // returns for the id query or the tree query.
            return m;
        }
    }
}
