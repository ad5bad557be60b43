-- Schema of the GMST database (ZenroVel.Model.BRITELINContext) for the SQLite stand-in store:
-- one table per entity set, with the tables and columns EF6's model maps to.
-- Run by GMSTDBInitializer when the database holds no tables yet.

CREATE TABLE [Attachment] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar,
    [Path] nvarchar,
    [TestID] integer REFERENCES [Tests] ([Id]),
    [CreationTime] datetime NOT NULL
);

CREATE TABLE [Tests] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TreeId] integer NOT NULL REFERENCES [Trees] ([Id]),
    [Evaluate] int,
    [DATE] datetime,
    [InspectorID] integer REFERENCES [Inspectors] ([Id]),
    [MeasuringDeviceID] integer REFERENCES [MeasuringDevices] ([Id]),
    [Sequence] nvarchar
);

CREATE TABLE [ElectricalTest] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TestID] integer NOT NULL REFERENCES [Tests] ([Id]),
    [Evaluate] int,
    [Type] nvarchar
);

CREATE TABLE [ElectricalResults] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ElectricalTestID] integer REFERENCES [ElectricalTest] ([Id]),
    [Key] nvarchar,
    [Value] nvarchar
);

CREATE TABLE [Inspectors] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar,
    [IsDefault] bit
);

CREATE TABLE [MeasuringDevices] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [SerialNo] nvarchar,
    [Firmware] nvarchar,
    [Hardware] nvarchar,
    [Name] nvarchar
);

CREATE TABLE [MedicalTests] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TestID] integer REFERENCES [Tests] ([Id]),
    [Evaluate] int,
    [Type] nvarchar
);

CREATE TABLE [MedicalResults] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [MedicalTestID] integer REFERENCES [MedicalTests] ([Id]),
    [Key] nvarchar,
    [Value] nvarchar,
    [DUTValue] nvarchar,
    [Description] nvarchar
);

CREATE TABLE [OtherTests] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TestID] integer REFERENCES [Tests] ([Id]),
    [Evaluate] int,
    [Name] nvarchar,
    [Date] datetime NOT NULL
);

CREATE TABLE [OtherTestResults] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Key] nvarchar,
    [Value] nvarchar,
    [Limit] nvarchar,
    [Description] nvarchar,
    [Evaluate] int,
    [OtherTestID] integer NOT NULL REFERENCES [OtherTests] ([Id])
);

CREATE TABLE [Trees] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TreeCustomerId] integer REFERENCES [Trees] ([Id]),
    [CircuitId] integer REFERENCES [Circuits] ([Id]),
    [CoontactPersonId] integer REFERENCES [CoontactPersons] ([Id]),
    [CustomerId] integer REFERENCES [Customers] ([Id]),
    [DeviceId] integer REFERENCES [Devices] ([Id]),
    [GroundId] integer REFERENCES [Grounds] ([Id]),
    [MachineId] integer REFERENCES [Machines] ([Id]),
    [MeasuringPointId] integer REFERENCES [MeasuringPoints] ([Id]),
    [ObjectId] integer REFERENCES [Building] ([Id]),
    [PlaneId] integer REFERENCES [Planes] ([Id]),
    [PropertyId] integer REFERENCES [Properties] ([Id]),
    [RcdId] integer REFERENCES [RCDs] ([Id]),
    [RoomId] integer REFERENCES [Rooms] ([Id]),
    [SwitchBoardId] integer REFERENCES [SwitchBoards] ([Id]),
    [ParentId] integer REFERENCES [Trees] ([Id]),
    [Type] integer,
    [State] integer,
    [TemplateId] integer,
    [Name] nvarchar,
    [ShortName] nvarchar,
    [AddDate] datetime
);

CREATE TABLE [Building] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Address] nvarchar,
    [ZipCode] nvarchar,
    [City] nvarchar,
    [PhoneNo] nvarchar,
    [Email] nvarchar,
    [Mains] nvarchar,
    [Voltage] nvarchar,
    [Frequency] nvarchar,
    [MeterSerialNo] nvarchar,
    [MeterReading] nvarchar,
    [Description] nvarchar
);

CREATE TABLE [Circuits] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Type] nvarchar,
    [WireCount] int,
    [CrossSection] nvarchar,
    [Characteristic] nvarchar,
    [RatedCurrent] nvarchar
);

CREATE TABLE [CoontactPersons] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar,
    [SurrName] nvarchar,
    [PhoneNo] nvarchar,
    [Email] nvarchar
);

CREATE TABLE [Customers] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Address] nvarchar,
    [ZipCode] nvarchar,
    [City] nvarchar,
    [PhoneNo] nvarchar,
    [Email] nvarchar
);

CREATE TABLE [Devices] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Manufacturer] nvarchar,
    [SerialNo] nvarchar,
    [Type] nvarchar,
    [ProductionYear] nvarchar,
    [TestCycle] int,
    [Description] nvarchar,
    [SafetyClass] nvarchar,
    [NominalCurrent] nvarchar,
    [NominalVoltage] nvarchar,
    [NominalPower] nvarchar,
    [MainConnection] nvarchar,
    [Certyficate] nvarchar,
    [AppliedParts] nvarchar,
    [TouchableParts] nvarchar
);

CREATE TABLE [Grounds] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL
);

CREATE TABLE [Machines] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Type] nvarchar,
    [WireCount] int,
    [CrossSection] nvarchar,
    [WireType] nvarchar,
    [RatedCurrent] nvarchar,
    [NominalCurrent] nvarchar,
    [Characteristic] nvarchar
);

CREATE TABLE [MeasuringPoints] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Type] nvarchar,
    [WireType] nvarchar,
    [WireCount] int,
    [CrossSection] nvarchar
);

CREATE TABLE [Planes] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL
);

CREATE TABLE [Properties] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL
);

CREATE TABLE [RCDs] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Type] nvarchar,
    [Characteristic] nvarchar,
    [I_d_N] nvarchar,
    [I_N] nvarchar
);

CREATE TABLE [Rooms] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Lenght] float,
    [Width] float,
    [Height] float,
    [UsableArea] float,
    [UsableVolume] float,
    [FloorType] nvarchar,
    [FloorManufacturer] nvarchar,
    [FloorClasyfication] nvarchar,
    [FloorColor] nvarchar
);

CREATE TABLE [SwitchBoards] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL
);

CREATE TABLE [TreeFiles] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ParentId] integer REFERENCES [Trees] ([Id]),
    [Name] nvarchar,
    [Type] int,
    [IsDefault] bit,
    [CreationDate] datetime
);

CREATE TABLE [GlobalSettings] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [ValueType] nvarchar,
    [Key] nvarchar,
    [Value] nvarchar
);

CREATE TABLE [Logs] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [LogSource] int NOT NULL,
    [UserId] integer NOT NULL,
    [OperationType] int NOT NULL,
    [Value] nvarchar,
    [Key] nvarchar,
    [Date] datetime NOT NULL
);

CREATE TABLE [LoggedMails] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [UserId] integer NOT NULL,
    [Value] nvarchar,
    [Date] datetime NOT NULL
);

CREATE TABLE [Settings] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [CustomerID] integer REFERENCES [Trees] ([Id]),
    [Type] int,
    [Key] nvarchar,
    [Value] nvarchar
);

CREATE TABLE [Templates] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Name] nvarchar,
    [Type] nvarchar
);

CREATE TABLE [TemplateValues] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [TemplateId] integer NOT NULL REFERENCES [Templates] ([Id]),
    [Key] nvarchar,
    [Value] nvarchar,
    [Limit] nvarchar,
    [Description] nvarchar
);

CREATE TABLE [Users] (
    [Id] integer PRIMARY KEY AUTOINCREMENT NOT NULL,
    [Type] int,
    [Login] nvarchar,
    [Password] nvarchar,
    [Email] nvarchar,
    [EmailPassword] nvarchar,
    [UseSSL] bit,
    [EmailHost] nvarchar,
    [EmailPort] int
);
