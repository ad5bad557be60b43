/*
 * Declares two enums: IType with local and server, and NodeType, nested in ServiceExtension, whose
 * values 0 to 12 label tree node kinds.
 */
using System;
using System.Data.Entity;
using System.Security.Cryptography;
using System.CodeDom;
using PrivaRen.Database.Structure;
using PrivaRen.Database;
using PrivaRen.Database.Tools;

namespace PrivaRen.Communication
{
    enum IType { local = 0, server = 1 };
    static class ServiceExtension
      {
        public enum NodeType { Customer =0 , Object =1 , Device=2 , Room=3 , Group=4 , Mesuring_Point=5 , RCD=6 , EL_Circuit=7, Machine=8, Ground=9, Property=10, Plane=11, Cabinet=12 }
    }
}
