-- Sample rows to try every job with. Passwords are AES-encoded with the SystemEncryptkey of
-- web/Web.config (see README); the plain password follows each row.

insert into SYS_INI values ('NIS', '護理資訊系統'), ('HRS', '人事管理系統');

insert into SYS_USERBASE values
    ('nurse01', 'baTRT69n5gJ817hxLfQX+Q==', '1130101', '1201231', 'NIS', 'nurse'),        -- nurse123
    ('admin', 'kuPEdbauWGFNkEcYykmU8g==', '1130101', '1201231', 'NIS', 'administrator'),   -- admin
    ('multi', 'S6jS71xOWsHhwQhBhPmCjw==', '1130101', '1201231', 'NIS,HRS', 'nurse'),       -- multi123
    ('future', '6kSUk4jSM2Cga9H1bg811w==', '1991231', '2001231', 'NIS', 'nurse'),          -- future123
    ('expired', 'L31kIgyNCsu/E7KhqpXA2g==', '1000101', '1101231', 'NIS', 'nurse');         -- expired123

insert into SYS_COUNT values
    ('NIS', 20261201, 3, 12, 500),
    ('NIS', 20261210, 2, 8, 520),
    ('HRS', 20261205, 1, 4, 40);

insert into SYS_COUNTPAGE values ('NIS', '202610'), ('NIS', '202612'), ('NIS', '202612'), ('NIS', '202611'), ('HRS', '202609');
insert into SYS_COUNTOUTER values ('NIS', '202611'), ('NIS', '202612'), ('HRS', '202608');

-- PGM_KIND: 1 menu program, A required program
insert into SYS_PGM values
    ('NIS', 'USR1000', 'USR1000', 'A', '使用者入口', 'Modules/Main/User.aspx', 'y', 0, 'n', '0', '0'),
    ('NIS', 'NIS1000', '', '1', '護理作業', '', 'y', 1, 'y', '0', '0'),
    ('NIS', 'NIS1001', 'NIS1000', '1', '護理評估', 'Modules/Nis/NIS1001.aspx', 'y', 2, 'y', '0', '0'),
    ('NIS', 'NIS1002', 'NIS1001', '1', '評估紀錄', 'Modules/Nis/NIS1002.aspx', 'y', 3, 'y', '0', '0'),
    ('NIS', 'KP1201', 'NIS1000', '1', '護理計畫', 'Modules/Nis/KP1201.aspx', 'y', 4, 'y', '0', '1'),
    ('NIS', 'NIS1005', 'NIS1000', '1', '測試中功能', 'Modules/Nis/NIS1005.aspx', 'y', 5, 'y', '1', '0'),
    ('NIS', 'NIS2000', '', '1', '系統管理', '', 'y', 6, 'y', '0', '0'),
    ('NIS', 'NIS2003', 'NIS2000', '1', '使用者管理', 'Modules/System/NIS2003.aspx', 'y', 7, 'y', '0', '0'),
    ('NIS', 'NIS3000', null, '1', '統計報表', '', 'y', 8, 'y', '0', '0'),
    ('HRS', 'HRS1000', '', '1', '人事作業', '', 'y', 1, 'y', '0', '0'),
    ('HRS', 'HRS1001', 'HRS1000', '1', '員工資料', 'Modules/Hrs/HRS1001.aspx', 'y', 2, 'y', '0', '0');

insert into SYS_PGMGRP values
    ('NIS', 'NIS1000', 'nurse'), ('NIS', 'NIS1001', 'nurse'), ('NIS', 'NIS1002', 'nurse'),
    ('NIS', 'KP1201', 'nurse'), ('NIS', 'NIS1005', 'nurse'), ('NIS', 'NIS3000', 'nurse'),
    ('NIS', 'NIS2000', 'administrator'), ('NIS', 'NIS2003', 'administrator'),
    ('HRS', 'HRS1000', 'nurse'), ('HRS', 'HRS1001', 'nurse');

insert into SYS_URL values
    ('NIS', 'title', '最新消息', 1),
    ('NIS', 'title', '系統公告', 2),
    ('NIS', 'link', '衛福部', 3),
    ('HRS', 'title', '人事公告', 1);

insert into SYS_DEPT values ('01', '總務室'), ('02', '護理部'), ('03', '資訊室');

insert into SYS_WORD values
    ('blood', 'A', 'A型', 'Y', 1),
    ('blood', 'B', 'B型', 'Y', 2),
    ('blood', 'O', 'O型', 'N', 3),
    ('blood', 'AB', 'AB型', 'Y', 4);

insert into T_FILES values
    (1, '附件', 'K001', 1, '會議紀錄.pdf', 'Data/Files/K001/meeting.pdf', 'N'),
    (2, '附件', 'K001', 2, '照片.jpg', 'Data/Files/K001/photo.jpg', 'N'),
    (3, '附件', 'K002', 3, '舊版.doc', 'Data/Files/K002/old.doc', 'Y');
