-- The call-centre database: the configured accounts, the calls synchronised from the provider,
-- and the two stored procedures the service calls. Load it into an empty database.

CREATE TABLE CallConfig
(
    GUID VARCHAR(50) NOT NULL,
    API_KEY VARCHAR(200) NOT NULL,
    XAPI_KEY VARCHAR(200) NOT NULL,
    MAPPING_KEY VARCHAR(200) NOT NULL
);

CREATE TABLE CallData
(
    CallDataID INT AUTO_INCREMENT PRIMARY KEY,
    CenterNo VARCHAR(50),
    Authkey VARCHAR(200),
    Calltype VARCHAR(50),
    PartyPhone VARCHAR(50),
    CType VARCHAR(20),
    CallTime DATETIME,
    Taskid VARCHAR(100) NOT NULL UNIQUE,
    Duration INT,
    PartyName VARCHAR(200),
    CallerID VARCHAR(50),
    Provider VARCHAR(50),
    EndTime VARCHAR(50),
    RecordingURL VARCHAR(500),
    CallNotConnectedReason VARCHAR(200),
    TimeZone VARCHAR(20),
    Finalrecord VARCHAR(500),
    Assigned INT,
    EnquiryID INT
);

DELIMITER //

CREATE PROCEDURE GetCallConfigDetails()
BEGIN
    SELECT GUID, API_KEY, XAPI_KEY, MAPPING_KEY FROM CallConfig;
END //

-- A call already stored under the same Taskid is updated, not added again.
CREATE PROCEDURE SynchronizeCallData_API(
    p_CenterNo VARCHAR(50), p_Authkey VARCHAR(200), p_Calltype VARCHAR(50), p_PartyPhone VARCHAR(50),
    p_CType VARCHAR(20), p_CallTime DATETIME, p_Taskid VARCHAR(100), p_Duration INT,
    p_PartyName VARCHAR(200), p_CallerID VARCHAR(50), p_Provider VARCHAR(50), p_EndTime VARCHAR(50),
    p_RecordingURL VARCHAR(500), p_CallNotConnectedReason VARCHAR(200), p_TimeZone VARCHAR(20),
    p_Finalrecord VARCHAR(500), p_Assigned INT, p_EnquiryID INT)
BEGIN
    INSERT INTO CallData (CenterNo, Authkey, Calltype, PartyPhone, CType, CallTime, Taskid, Duration,
        PartyName, CallerID, Provider, EndTime, RecordingURL, CallNotConnectedReason, TimeZone,
        Finalrecord, Assigned, EnquiryID)
    VALUES (p_CenterNo, p_Authkey, p_Calltype, p_PartyPhone, p_CType, p_CallTime, p_Taskid, p_Duration,
        p_PartyName, p_CallerID, p_Provider, p_EndTime, p_RecordingURL, p_CallNotConnectedReason, p_TimeZone,
        p_Finalrecord, p_Assigned, p_EnquiryID)
    ON DUPLICATE KEY UPDATE CenterNo = p_CenterNo, Authkey = p_Authkey, Calltype = p_Calltype,
        PartyPhone = p_PartyPhone, CType = p_CType, CallTime = p_CallTime, Duration = p_Duration,
        PartyName = p_PartyName, CallerID = p_CallerID, Provider = p_Provider, EndTime = p_EndTime,
        RecordingURL = p_RecordingURL, CallNotConnectedReason = p_CallNotConnectedReason,
        TimeZone = p_TimeZone, Finalrecord = p_Finalrecord, Assigned = p_Assigned, EnquiryID = p_EnquiryID;
END //

DELIMITER ;
